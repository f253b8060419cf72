/*
 * Shows a floating label for a tapped map icon and hides it on the next touch release. Touch-up
 * events from EasyTouch toggle showTextAbove. On show, On_TouchUp turns off the map's input,
 * builds the label under the main camera and sizes the text from the screen span. It then calls
 * CreatMesh, which builds a rounded-rectangle background that fits the text, and animates the
 * label open with iTween. The label string first goes through Reverse and ReplaceChar, which
 * reorder it and swap each character for a font character chosen by its neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapIconTouched : MonoBehaviour {

	/// <summary>
	/// Label shown in the popup; it must be non-null, because Reverse calls ToCharArray on it.
	/// </summary>
	public string text;
	/// <summary>
	/// Root of the popup, parented to the main camera; destroying it also removes the text and
	/// background objects under it.
	/// </summary>
	GameObject middle_parent1;
	GameObject map_icon_bg;
	/// <summary>
	/// Holds the TextMesh; recreated on every show, never reused.
	/// </summary>
	GameObject myTextObject;
	GameObject map_icon_box_collider;
	/// <summary>
	/// Assigned true just before it is tested, so the reorder and character swap always run.
	/// </summary>
	bool HAS_PERSIAN_FONT;
	/// <summary>
	/// Toggle state: true while a popup exists, so the next touch release anywhere hides it instead
	/// of opening another.
	/// </summary>
	bool showTextAbove;
	/// <summary>
	/// Kept as a field because CreatMesh reads its renderer bounds to size the background.
	/// </summary>
	TextMesh textMeshComponent; 
	MeshRenderer meshRendererComponent;
	/// <summary>
	/// Scratch output of each switch case in ReplaceChar, carried between loop iterations.
	/// </summary>
	string tmp_char;
	/// <summary>
	/// Smaller of the visible world width and height at the popup's distance; set in On_TouchUp and
	/// read by CreatMesh, so On_TouchUp must set it before calling CreatMesh.
	/// </summary>
	float minLength;
	
	/// <summary>
	/// Start runs after the first OnEnable, so the popup starts hidden even if events are already
	/// subscribed.
	/// </summary>
	void Start () {
		showTextAbove = false;
	}
	
	/// <summary>
	/// Subscribes to EasyTouch's static events; OnDisable removes them, so re-enabling does not add
	/// a second copy of each handler.
	/// </summary>
	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown+=On_TouchDown;
		EasyTouch.On_TouchUp+=On_TouchUp;
	}
	
	/// <summary>
	/// Unsubscribing on both disable and destroy keeps the static events from holding this
	/// instance; removing a handler that is not attached does nothing in C#.
	/// </summary>
	void OnDisable(){
		UnsubscribeEvent();
	}
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown-=On_TouchDown;
		EasyTouch.On_TouchUp-=On_TouchUp;
	}
	
	
	/**********************EasyTouchBundle events********************/
	public void On_TouchStart(Gesture gesture){
	}
	
	public void On_TouchDown(Gesture gesture){
	}
	
	/// <summary>
	/// Handles only touch release; the start and down handlers are empty.
	/// </summary>
	public void On_TouchUp(Gesture gesture){
		// Hide path: runs for a release on any object, not only this icon, and restores map input
		// before destroying the popup tree.
		if(showTextAbove){
			showTextAbove = false;
			GameObject.Find("[Map]").GetComponent<UnitySlippyMap.Map>().InputsEnabled = true;
			Destroy(middle_parent1);
		}else if(gesture.pickObject == this.gameObject){
			showTextAbove = true;
			// Map input stays off until the popup is hidden, so dragging or zooming the map cannot
			// move it while open.
			GameObject.Find("[Map]").GetComponent<UnitySlippyMap.Map>().InputsEnabled = false;

			// World units in front of the camera; the same value is used for the popup's local z
			// and the ScreenToWorldPoint depth, so the size measurement matches where the text
			// sits.
			float distance = 10;
			//parents
			middle_parent1 = new GameObject("map_icon_middle_parent");
			myTextObject = new GameObject("map_icon_text");
			// GameObject.Find returns null if no object has this exact name, which would throw
			// here.
			middle_parent1.transform.parent = GameObject.Find("Main Camera").transform;
			middle_parent1.transform.localPosition = new Vector3(0, 0, distance);
			myTextObject.transform.parent = middle_parent1.transform;
			myTextObject.transform.localPosition = new Vector3 (0,0,0);
			// The 90 degree X rotation turns the text so its height lies along world z; the
			// scaling step below reads bounds.size.z for that reason.
			myTextObject.transform.Rotate(90, 0, 0);
			
			textMeshComponent = myTextObject.AddComponent<TextMesh>();
			meshRendererComponent = myTextObject.AddComponent<MeshRenderer>();
			
			/*GUI*/
			string textReplaced = text;
			// Loaded by resource path; if the asset is absent, myFont is null and myFont.name
			// below throws.
			Font myFont = (Font)Resources.Load("Font/Persian/F_zar");
			HAS_PERSIAN_FONT = true;
			if(HAS_PERSIAN_FONT){
				// Reverse then ReplaceChar: ReplaceChar walks the reversed string from its end,
				// which is the original reading order, and reverses its result back at the end.
				textReplaced = Reverse(textReplaced);
				textReplaced = ReplaceChar(textReplaced);
			}
			textMeshComponent.text = textReplaced;
			textMeshComponent.font = myFont;
			// Builds a new material from the 3D text shader with the font's atlas texture, so this
			// text does not share a material with other TextMeshes.
			Material newMat = new Material(Shader.Find("GUI/3D Text Shader"));
			newMat.name =  "text_material_" + myFont.name;
			newMat.mainTexture = myFont.material.mainTexture;
			textMeshComponent.GetComponent<Renderer>().material = newMat;
			//set on top If text
			textMeshComponent.GetComponent<Renderer>().material.renderQueue = 4001+10;
			
			// White text; renderQueue was set to 4011, one above the background's 4010, so the
			// text draws after the background.
			myTextObject.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1);
			textMeshComponent.anchor = TextAnchor.MiddleCenter;

			//update texure size
			Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
			// Projects the four screen corners onto the plane at the popup's distance; lowerLeft
			// is computed but not read.
			Vector3 upperRight = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, distance));
			Vector3 lowerRight = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, distance));
			Vector3 upperLeft = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, distance));
			Vector3 lowerLeft = cam.ScreenToWorldPoint(new Vector3(0, 0, distance));
			// Width spans world x and height spans world z, which matches a camera whose screen
			// axes lie along those world axes.
			float width_ = upperRight.x - upperLeft.x; 
			float height_ = upperRight.z - lowerRight.z;
			// Takes the smaller span so the label fits in either orientation, e.g. width 12 and
			// height 7 give minLength 7.
			if (width_ < height_){
				minLength = width_;
			}else{
				minLength = height_;
			}
			// Rescales so the text's z extent becomes 0.2025 of minLength: with minLength 7 and a
			// current text depth of 0.5, new_scale is 0.2025*7/0.5 = 2.835.
			float new_scale  = 0.20250002f*minLength/textMeshComponent.GetComponent<Renderer>().bounds.size.z;
			myTextObject.GetComponent<Renderer>().transform.localScale = new Vector3(new_scale, new_scale, 1);
			
			
			// The background is built after the text is scaled, so CreatMesh reads the final text
			// width.
			map_icon_bg = new GameObject("map_icon_bg");
			map_icon_bg.AddComponent<MeshFilter>();
			map_icon_bg.GetComponent<MeshFilter>().mesh = new Mesh();
			map_icon_bg.GetComponent<MeshFilter>().mesh.Clear();
			
			
			// Fills the empty mesh from textMeshComponent and minLength, both set above.
			CreatMesh();
			
			map_icon_bg.AddComponent<MeshRenderer>();
			map_icon_bg.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text");
			//set on top If text
			map_icon_bg.GetComponent<Renderer>().material.renderQueue = 4010;
			// Uses the material directly from Resources and then changes its renderQueue and
			// color, so every object using that material asset gets these values.
			map_icon_bg.GetComponent<Renderer>().material.color = new Color(0.226f, 0.226f, 0.226f, 1);
			// Placed at the same local origin and rotation as the text, so the text sits centred
			// on the background.
			map_icon_bg.transform.parent = middle_parent1.transform;
			map_icon_bg.transform.localPosition = new Vector3 (0,0,0);
			map_icon_bg.transform.Rotate(90, 0, 0);


			// Starts squashed on x and z and bounces to full size over one second;
			// MovingFinished_1 is called on completion.
			middle_parent1.transform.localScale = new Vector3 (0.4f, 1, 0.4f);
			iTween.ScaleTo(middle_parent1, iTween.Hash("scale", new Vector3 (1, 1, 1), "delay", 0f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete","MovingFinished_1", "oncompletetarget", this.gameObject));

		}
	}
	/// <summary>
	/// iTween's oncomplete target; it has no body.
	/// </summary>
	void MovingFinished_1(){
	}
	
	
	
	/// <summary>
	/// Builds a flat rounded rectangle in the XY plane as a triangle fan around the origin, sized
	/// from the scaled text and minLength. v1 to v5 are not read.
	/// </summary>
	public void CreatMesh(){
		Vector3 v1 = new Vector3(0, 0, 0);
		Vector3 v2 = new Vector3(2, -1, 0);
		Vector3 v3 = new Vector3(-2, -1, 0);
		Vector3 v4 = new Vector3(-2, 1, 0);
		Vector3 v5 = new Vector3(2, 1, 0);
		Vector3 center = new Vector3(0, 0, 0);
		// Half-width: half of the text width plus a quarter of minLength as side padding, e.g.
		// text 4 and minLength 8 give (4+2)/2 = 3.
		float width = (textMeshComponent.GetComponent<Renderer>().bounds.size.x +  minLength/4)/2;
		// Half-height depends only on minLength, not the text: 0.3375*8/2 = 1.35 for minLength 8.
		float height = 0.3375f*minLength/2;
		// Corner radius: 0.3375*8/10 = 0.27 for minLength 8.
		float radius = 0.3375f*minLength/10;
		// Clamps the radius to the smaller half-extent so the corner arcs cannot cross the centre
		// lines.
		if(width < height){
			if(radius > width){
				radius = width;
			}
		}else{
			if(radius > height){
				radius = height;
			}
		}
		float x;
		float y;
		// Number of steps per quarter arc; the float loops add 1.57/a each time, so rounding can
		// add or drop one point per corner.
		float a = 30;
		List<Vector3> vertices = new List<Vector3>();
		// Index 0 is the fan centre; every triangle below uses it.
		vertices.Add(center);
		// Start point: the lower end of the right edge. Points then run counter-clockwise through
		// the top-right, top-left, bottom-left and bottom-right corners.
		vertices.Add(new Vector3(width, -1*(height-radius), 0));
		// Top-right arc: at i = 0 the point is (width, height-radius); as i nears 1.57 it nears
		// (width-radius, height).
		for (float i = 0; i < 1.57f; i += 1.57f / a){
			x = radius * Mathf.Sin (i);
			y = radius * Mathf.Cos (i);
			vertices.Add(new Vector3(width-radius+y, height-radius+x, 0));
		}
		// The exact arc end is added explicitly because the loop stops just short of 1.57.
		vertices.Add(new Vector3(width-radius, height, 0));
		// Top-left arc runs the angle down from 1.57 so the points keep going counter-clockwise.
		for (float i = 1.57f; i > 0.0; i -= 1.57f / a){
			x = radius * Mathf.Sin (i);
			y = radius * Mathf.Cos (i);
			vertices.Add(new Vector3(-1*(width-radius)-y, height-radius+x, 0));
		}
		vertices.Add(new Vector3(-1*width, height-radius, 0));
		// Bottom-left arc mirrors the top-right formula on both axes.
		for (float i = 0; i < 1.57f ; i += 1.57f / a){
			x = radius * Mathf.Sin (i);
			y = radius * Mathf.Cos (i);
			vertices.Add(new Vector3(-1*(width-radius)-y, -1*(height-radius)-x, 0));
		}
		vertices.Add(new Vector3(-1*(width-radius), -1*height, 0));
		// Bottom-right arc ends near (width, -(height-radius)), which meets vertex 1 where the
		// outline started.
		for (float i = 1.57f; i > 0.0 ; i -= 1.57f / a){
			x = radius * Mathf.Sin (i);
			y = radius * Mathf.Cos (i);
			vertices.Add(new Vector3(width-radius+y, -1*(height-radius)-x, 0));
		}
		
		// Assigns the whole vertex array; it is set to the same array on each pass.
		for(int i=0; i<vertices.Count ; i++){
			map_icon_bg.GetComponent<MeshFilter>().mesh.vertices = vertices.ToArray();
		}
		
		
		//Triangle System
		//build triangles using vertices
		List<int> triangles = new List<int>();
		// One triangle (i, 0, i+1) per pair of neighbouring outline points, so there are
		// vertices.Count - 2 triangles here.
		for(int i= 1; i < vertices.Count - 1; i++){
			triangles.Add(i);
			triangles.Add(0);
			triangles.Add(i+1);
		}
		// Closing triangle from the last outline point back to vertex 1, which completes the fan.
		triangles.Add(vertices.Count - 1);
		triangles.Add(0);
		triangles.Add(1);
		
		//assign triangles last created to Mesh
		map_icon_bg.GetComponent<MeshFilter>().mesh.triangles = triangles.ToArray();
		
		// Normals and bounds are recalculated after the triangles are set, so lighting and culling
		// use the new shape.
		map_icon_bg.GetComponent<MeshFilter>().mesh.RecalculateNormals();
		map_icon_bg.GetComponent<MeshFilter>().mesh.RecalculateBounds();
		Mesh mesh = map_icon_bg.GetComponent<MeshFilter>().mesh;
	}
	
	/// <summary>
	/// Called on text that has already been reversed; walks it from the end, which is the original
	/// order, and swaps each character for a font character. For joining letters the choice depends
	/// on the previous character's joining state and on whether a letter follows. Builds the result
	/// in original order, reverses it for display and turns runs of two or more digits back around.
	/// </summary>
	public string ReplaceChar(string text){
		char[] text_array = text.ToCharArray();
		string new_string = string.Empty;
		// State from the previously handled character: 1 after a letter that joins forward, 0
		// after a non-joining letter, digit, punctuation or space. Only 0 and 1 are ever assigned.
		// The default case leaves it unchanged.
		int charPosition = 0;
		int next_is_letter = 0;
		// In this reversed input, text_array[i-1] is the character after text_array[i] in the
		// original order.
		for(int i = text_array.Length-1; i>=0; i--){
			// The next character counts as a letter unless it is missing or one of the listed
			// digits, spaces or punctuation marks. Any other character, including Latin letters,
			// counts as a letter.
			if(((i-1) < 0) || text_array[i-1] == ' ' || text_array[i-1] == '0' || text_array[i-1] == '1'  || text_array[i-1] == '2'  || text_array[i-1] == '3'  || text_array[i-1] == '4'  || text_array[i-1] == '5' || text_array[i-1] == '6'  || text_array[i-1] == '7'  || text_array[i-1] == '8'  || text_array[i-1] == '9' || text_array[i-1] == '؛' || text_array[i-1] == '،' || text_array[i-1] == '_' || text_array[i-1] == '؟' || text_array[i-1] == '.' || text_array[i-1] == '/' || text_array[i-1] == '-' || text_array[i-1] == '=' || text_array[i-1] == '!' || text_array[i-1] == '(' || text_array[i-1] == ')' || text_array[i-1] == '*' || text_array[i-1] == '+' || text_array[i-1] == '%' || text_array[i-1] == '<' || text_array[i-1] == '>' || text_array[i-1] == '^' || text_array[i-1] == '&'){
				next_is_letter = 0;
			}else{
				next_is_letter = 1;
			}
			// Digits and punctuation map to one fixed character and reset the joining state.
			// Letters that join forward pick one of up to four characters and set the state to 1.
			// Letters that do not join forward pick from the previous state only and reset it to
			// 0.
			switch (text_array[i]) {
			case '0':
				tmp_char = "0";
				charPosition = 0;
				break;
			case '1':
				tmp_char = "1";
				charPosition = 0;
				break;
			case '2':
				tmp_char = "2";
				charPosition = 0;
				break;
			case '3':
				tmp_char = "3";
				charPosition = 0;
				break;
			case '4':
				tmp_char = "4";
				charPosition = 0;
				break;
			case '5':
				tmp_char = "5";
				charPosition = 0;
				break;
			case '6':
				tmp_char = "6";
				charPosition = 0;
				break;
			case '7':
				tmp_char = "7";
				charPosition = 0;
				break;
			case '8':
				tmp_char = "8";
				charPosition = 0;
				break;
			case '9':
				tmp_char = "9";
				charPosition = 0;
				break;
			case '؛':
				tmp_char = ";";
				charPosition = 0;
				break;
			case '،':
				tmp_char = ",";
				charPosition = 0;
				break;
			case '_':
				tmp_char = "@";
				charPosition = 0;
				break;
			case '؟':
				tmp_char = "?";
				charPosition = 0;
				break;
			case '.':
				tmp_char = ".";
				charPosition = 0;
				break;
			case '/':
				tmp_char = "/";
				charPosition = 0;
				break;
			case '-':
				tmp_char = "-";
				charPosition = 0;
				break;
			case '=':
				tmp_char = "=";
				charPosition = 0;
				break;
			case '!':
				tmp_char = "!";
				charPosition = 0;
				break;
			// Parentheses are swapped, so they still open and close correctly after the final
			// reversal.
			case '(':
				tmp_char = ")";
				charPosition = 0;
				break;
			case ')':
				tmp_char = "(";
				charPosition = 0;
				break;
			case '*':
				tmp_char = "*";
				charPosition = 0;
				break;
			case '+':
				tmp_char = "+";
				charPosition = 0;
				break;
			case '%':
				tmp_char = "%";
				charPosition = 0;
				break;
			case '<':
				tmp_char = "<";
				charPosition = 0;
				break;
			case '>':
				tmp_char = ">";
				charPosition = 0;
				break;
			case '^':
				tmp_char = ":";
				charPosition = 0;
				break;
			case '&':
				tmp_char = "\"";
				charPosition = 0;
				break;
			// This letter and 'ء' below share the output "E" in some states.
			case 'ئ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "E";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "G";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "E";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "F";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "E";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "G";
				}
				charPosition = 1;
				break;
			case 'ء':
				tmp_char = "E";
				charPosition = 0;
				break;
			// Letters in this group ignore next_is_letter; only the previous character's joining
			// state matters.
			case 'آ':
				if(charPosition == 0){
					tmp_char = "A";
				}else if(charPosition == 1){
					tmp_char = "B";
				}else if(charPosition == 2){
					tmp_char = "A";
				}
				charPosition = 0;
				break;
			case 'ا':
				if(charPosition == 0){
					tmp_char = "H";
				}else if(charPosition == 1){
					tmp_char = "I";
				}else if(charPosition == 2){
					tmp_char = "H";
				}
				charPosition = 0;
				break;
			// Example: with the previous state 0 and a letter next, "M" is chosen, then the state
			// becomes 1, so the following letter takes one of its state-1 characters.
			case 'ب':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "J";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "M";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "K";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "L";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "J";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "M";
				}
				charPosition = 1;
				break;
			case 'پ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "N";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Q";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "O";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "P";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "N";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Q";
				}
				charPosition = 1;
				break;
			case 'ت':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "R";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "U";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "S";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "T";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "R";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "U";
				}
				charPosition = 1;
				break;
			case 'ث':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "V";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Y";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "W";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "X";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "V";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Y";
				}
				charPosition = 1;
				break;
			case 'ج':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "Z";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "]";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "[";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "\\";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "Z";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "]";
				}
				charPosition = 1;
				break;
			case 'چ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "^";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "a";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "_";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "`";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "^";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "a";
				}
				charPosition = 1;
				break;
			case 'ح':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "b";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "e";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "c";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "d";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "b";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "e";
				}
				charPosition = 1;
				break;
			case 'خ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "f";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "i";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "g";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "h";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "f";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "i";
				}
				charPosition = 1;
				break;
			// Like 'ا', these letters never join forward and reset charPosition to 0.
			case 'د':
				if(charPosition == 0){
					tmp_char = "j";
				}else if(charPosition == 1){
					tmp_char = "k";
				}else if(charPosition == 2){
					tmp_char = "j";
				}
				charPosition = 0;
				break;
			case 'ذ':
				if(charPosition == 0){
					tmp_char = "l";
				}else if(charPosition == 1){
					tmp_char = "m";
				}else if(charPosition == 2){
					tmp_char = "l";
				}
				charPosition = 0;
				break;
			case 'ر':
				if(charPosition == 0){
					tmp_char = "n";
				}else if(charPosition == 1){
					tmp_char = "o";
				}else if(charPosition == 2){
					tmp_char = "n";
				}
				charPosition = 0;
				break;
			case 'ز':
				if(charPosition == 0){
					tmp_char = "p";
				}else if(charPosition == 1){
					tmp_char = "q";
				}else if(charPosition == 2){
					tmp_char = "p";
				}
				charPosition = 0;
				break;
			case 'ژ':
				if(charPosition == 0){
					tmp_char = "r";
				}else if(charPosition == 1){
					tmp_char = "s";
				}else if(charPosition == 2){
					tmp_char = "r";
				}
				charPosition = 0;
				break;
			case 'س':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "t";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "w";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "u";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "v";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "t";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "w";
				}
				charPosition = 1;
				break;
			case 'ش':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "x";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "{";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "y";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "z";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "x";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "{";
				}
				charPosition = 1;
				break;
			case 'ص':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "|";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "‚";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "}";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "~";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "|";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "‚";
				}
				charPosition = 1;
				break;
			case 'ض':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "ƒ";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "†";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "„";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "…";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "ƒ";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "†";
				}
				charPosition = 1;
				break;
			case 'ط':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "‡";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Š";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "ˆ";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "‰";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "‡";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Š";
				}
				charPosition = 1;
				break;
			case 'ظ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "‹";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Ë";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "Œ";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "Ê";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "‹";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Ë";
				}
				charPosition = 1;
				break;
			case 'ع':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "“";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "–";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "”";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "•";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "“";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "–";
				}
				charPosition = 1;
				break;
			case 'غ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "—";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "š";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "™";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "—";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "š";
				}
				charPosition = 1;
				break;
			case 'ف':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "›";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Î";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "œ";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "Ÿ";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "›";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Î";
				}
				charPosition = 1;
				break;
			case 'ق':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "¡";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "¤";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "¢";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "£";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "¡";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "¤";
				}
				charPosition = 1;
				break;
			case 'ک':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "¥";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "¨";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "¦";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "§";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "¥";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "¨";
				}
				charPosition = 1;
				break;
			case 'گ':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "©";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "¬";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "ª";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "«";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "©";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "¬";
				}
				charPosition = 1;
				break;
			case 'ل':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "Ï";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "²";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "®";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "±";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "Ï";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "²";
				}
				charPosition = 1;
				break;
			case 'م':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "³";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "¶";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "´";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "µ";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "³";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "¶";
				}
				charPosition = 1;
				break;
			case 'ن':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "·";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "º";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "¸";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "¹";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "·";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "º";
				}
				charPosition = 1;
				break;
			case 'و':
				if(charPosition == 0){
					tmp_char = "»";
				}else if(charPosition == 1){
					tmp_char = "¼";
				}else if(charPosition == 2){
					tmp_char = "»";
				}
				charPosition = 0;
				break;
			case 'ه':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "½";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "À";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "¾";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "¿";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "½";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "À";
				}
				charPosition = 1;
				break;
			case 'ی':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "Á";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Ä";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "Â";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "Ã";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "Á";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Ä";
				}
				charPosition = 1;
				break;
			// This letter maps to the same four characters as 'ی' above.
			case 'ي':
				if(charPosition == 0 && next_is_letter == 0){
					tmp_char = "Á";
				}else if(charPosition == 0 && next_is_letter == 1){
					tmp_char = "Ä";
				}else if(charPosition == 1 && next_is_letter == 0){
					tmp_char = "Â";
				}else if(charPosition == 1 && next_is_letter == 1){
					tmp_char = "Ã";
				}else if(charPosition == 2 && next_is_letter == 0){
					tmp_char = "Á";
				}else if(charPosition == 2 && next_is_letter == 1){
					tmp_char = "Ä";
				}
				charPosition = 1;
				break;
			// A space becomes '#' and resets the joining state.
			case ' ':
				tmp_char = "#";
				charPosition = 0;
				break;
			// Any unlisted character passes through unchanged and keeps the previous joining
			// state.
			default:
				tmp_char = text_array[i].ToString();
				break;
			}
			new_string += tmp_char;
		}
		// Reverses the result into display order, which also reverses each digit run; the loop
		// below turns runs of two or more digits back.
		new_string = Reverse(new_string);
		//check numbers
		int counter;
		int len = 0;
		char[] b = new_string.ToCharArray();
		// Works on the copy b while reading new_string; each run is flipped in place. A single
		// digit needs no change.
		for(int i = 0; i < new_string.Length; i++){
			if(new_string[i] == '0' || new_string[i] == '1' || new_string[i] == '2' || new_string[i] == '3' || new_string[i] == '4' || new_string[i] == '5' || new_string[i] == '6' || new_string[i] == '7' || new_string[i] == '8' || new_string[i] == '9'){
				if(i+1 < new_string.Length){
					if(new_string[i+1] == '0' || new_string[i+1] == '1' || new_string[i+1] == '2' || new_string[i+1] == '3' || new_string[i+1] == '4' || new_string[i+1] == '5' || new_string[i+1] == '6' || new_string[i+1] == '7' || new_string[i+1] == '8' || new_string[i+1] == '9'){
						// counter is the run start; len becomes the index of the last digit in the
						// run.
						counter = i;
						len = i+1;
						// If the run reaches the end of the string, len is set to the last index;
						// if the run has exactly two digits at the end, the loop does not run and
						// len stays i+1.
						for(int k = i+2; k < new_string.Length; k++){
							if(new_string[k] == '0' || new_string[k] == '1' || new_string[k] == '2' || new_string[k] == '3' || new_string[k] == '4' || new_string[k] == '5' || new_string[k] == '6' || new_string[k] == '7' || new_string[k] == '8' || new_string[k] == '9'){
								if(k == new_string.Length-1){
									len = k;
								}
							}else{
								len = k-1;
								break;
							}
						}
						// Example: for "ab12c", counter = 2 and len = 3, so digits is "12" and b
						// becomes "ab21c".
						char[] digits = new char[len - counter + 1];
						for (int n = 0; n < digits.Length; n++){
							digits[n] = new_string[counter + n];
						}
						for (int j= 0; j < digits.Length; j++){
							
							b[counter + j] = digits[digits.Length - 1 - j];
						}
						// Skips past the run; the loop's i++ then continues with the character
						// after it.
						i = len;
					}
				}
			}
		}
		// Returns the display-order string with digit runs restored.
		return new string (b);
	}
	
	/// <summary>
	/// Returns the characters in reverse order; an empty string returns empty, and a null argument
	/// throws at ToCharArray.
	/// </summary>
	public string Reverse(string text){
		char[] text_array = text.ToCharArray();
		string new_string = string.Empty;
		for(int i=text_array.Length-1; i>=0; i--){
			new_string += text_array[i];
		}	
		return new_string;
	}
}
