/*
 * Draws an on-screen button panel that nudges a chroma-key colour (r, g, b, a), a sensitivity and
 * a smoothing value, then pushes them into the material on video_gm's renderer. Every button
 * changes one field and calls Refresh, which writes all the values at once, so after any press the
 * material matches the current fields. ResizeGUI maps rectangles given in a fixed design space
 * onto the current screen and anchors them to a corner, an edge or the centre. Readouts on the
 * right show the values in 0–255 units, plus whether the last Refresh found the video object.
 */
using UnityEngine;

public class VideoChromaSet : MonoBehaviour {

	public GameObject video_gm;
	/// <summary>
	/// Colour channels are kept in Unity's 0–1 range. They start at zero and no button clamps them,
	/// so repeated presses can push them below 0 or above 1.
	/// </summary>
	private float r;
	private float g;
	private float b;
	private float a;
	/// <summary>
	/// Sent to the material as _Sensitivity and _Smooth. They change in steps of 0.05 with no
	/// bounds.
	/// </summary>
	private float sensivity;
	private float smooth;
	/// <summary>
	/// Empty until the first Refresh, then "OK" or "Error" depending on whether video_gm was set.
	/// </summary>
	private string video_exist=string.Empty;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnGUI()
	{
		// A lower depth draws this GUI above OnGUI output from scripts with a higher depth.
		GUI.depth = -20;
		// The left column is anchored top-left, with each button 200 design units below the last,
		// starting at y 200. Coarse steps add 10/255, so ten presses raise a channel by 100 on the
		// 0–255 scale.
		if (GUI.Button(ResizeGUI(new Rect(0, 200, 300, 200 ), "tl"),"R 10+")) {
			r+=(10.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(0, 400, 300, 200 ), "tl"),"G 10+")) {
			g+=(10.0f/255.0f);
			Refresh();
		}		



		if (GUI.Button(ResizeGUI(new Rect(0, 600, 300, 200 ), "tl"),"B 10+")) {
			b+=(10.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(0, 800, 300, 200 ), "tl"),"A 10+")) {
			a+=(10.0f/255.0f);
			Refresh();
		}




		if (GUI.Button(ResizeGUI(new Rect(0, 1000, 300, 200 ), "tl"),"R 1+")) {
			r+=(1.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(0, 1200, 300, 200 ), "tl"),"G 1+")) {
			g+=(1.0f/255.0f);
			Refresh();
		}		
		
		
		
		if (GUI.Button(ResizeGUI(new Rect(0, 1400, 300, 200 ), "tl"),"B 1+")) {
			b+=(1.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(0, 1600, 300, 200 ), "tl"),"snv 0.05+")) {
			sensivity+=(0.05f);
			Refresh();
		} 
		if (GUI.Button(ResizeGUI(new Rect(0, 1800, 300, 200 ), "tl"),"sm 0.05+")) {
			smooth+=(0.05f);
			Refresh();
		}

		
		if (GUI.Button(ResizeGUI(new Rect(0, 2000, 300, 200 ), "tl"),"snv 0.05-")) {
			sensivity-=(0.05f);
			Refresh();
		} 
		if (GUI.Button(ResizeGUI(new Rect(0, 2200, 300, 200 ), "tl"),"sm 0.05-")) {
			smooth-=(0.05f);
			Refresh();
		}


		
		// The bottom row is anchored bottom-left and holds the coarse decrements side by side at
		// 300-unit intervals. No button subtracts a 1-step amount.
		if (GUI.Button(ResizeGUI(new Rect(0, 0, 300, 200 ), "bl"),"R 10-")) {
			r-=(10.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(300, 0, 300, 200 ), "bl"),"G 10-")) {
			g-=(10.0f/255.0f);
			Refresh();
		}

		
		
		if (GUI.Button(ResizeGUI(new Rect(600, 0, 300, 200 ), "bl"),"B 10-")) {
			b-=(10.0f/255.0f);
			Refresh();
		}
		if (GUI.Button(ResizeGUI(new Rect(900, 0, 300, 200 ), "bl"),"A 10-")) {
			a-=(10.0f/255.0f);
			Refresh();
		}
		
		
		if (GUI.Button(ResizeGUI(new Rect(0, 0, 300, 200 ), "br"),"Refresh")) {
			Refresh();
		}
		
		// Readouts convert back to 0–255 for display, so r at 20/255 shows about 20, possibly with
		// float rounding digits.
		GUI.TextArea(ResizeGUI(new Rect(0, 200, 200, 200), "tr"),"r: "+(r*255.0f).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 400, 200, 200), "tr"),"g: "+(g*255.0f).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 600, 200, 200), "tr"),"b: "+(b*255.0f).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 800, 200, 200), "tr"),"a: "+(a*255.0f).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 1000, 200, 200), "tr"),"snv: "+(sensivity).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 1200, 200, 200), "tr"),"sm: "+(smooth).ToString(),10);
		GUI.TextArea(ResizeGUI(new Rect(0, 1400, 200, 200), "tr"),video_exist,10);
	}
	
	/// <summary>
	/// Writes every field on each call, so a single press also re-applies the others. When video_gm
	/// is null, nothing is written and only the status text changes.
	/// </summary>
	private void Refresh()
	{
		if (video_gm!=null) {
			video_exist="OK";
			video_gm.GetComponent<Renderer>().material.SetColor("_MaskCol", new Color(r,g,b,a));
			video_gm.GetComponent<Renderer>().material.SetFloat("_Smooth", smooth);
			video_gm.GetComponent<Renderer>().material.SetFloat("_Sensitivity", sensivity);
		}else
		{
			video_exist="Error";
		}
	}
	

	/// <summary>
	/// The scale factor is Screen.width/1600 when width is at most height, otherwise
	/// Screen.height/2560. For example, on an 800×1280 screen the factor is 0.5, so
	/// Rect(0,200,300,200) becomes 150×100 at y 100.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		float ResWidth;
		float ResHeight;
		float ResX;
		float ResY;
		Rect ret1=new Rect(0,0,0,0);
		
		if(Screen.width <= Screen.height)
		{
			ResWidth =(Screen.width * _rect.width)/1600;
			ResHeight = (Screen.width * _rect.height)/1600;
			ResX = (Screen.width * _rect.x)/1600;
			ResY = (Screen.width * _rect.y)/1600;
		}
		else
		{
			ResWidth = (Screen.height * _rect.width)/2560;
			ResHeight = (Screen.height * _rect.height)/2560;
			ResX = (Screen.height * _rect.x)/2560;
			ResY = (Screen.height * _rect.y)/2560;
		}
		
		// Anchor codes accept either letter order. For bottom and right anchors the offset is
		// measured inward from that edge, so "bl" with y 0 puts the rect's bottom on the screen's
		// bottom. Centre anchors subtract half the offset as well as half the size. Unrecognised
		// codes fall through to the empty rectangle.
		if(_type == "lt" || _type == "tl")
			return new Rect(0+ResX,0+ResY,ResWidth,ResHeight);
		else if(_type == "lb" || _type == "bl")
			return new Rect(0+ResX,Screen.height-ResY-ResHeight,ResWidth,ResHeight);
		
		else if(_type == "rt" || _type == "tr")
			return new Rect(Screen.width-ResX-ResWidth,0+ResY,ResWidth,ResHeight);
		else if(_type == "rb" || _type == "br")
			return new Rect(Screen.width-ResX-ResWidth,Screen.height-ResY-ResHeight,ResWidth,ResHeight);
		
		else if(_type == "cb" || _type == "bc")
			return new Rect(Screen.width/2 - ResX/2 - ResWidth/2,Screen.height-ResY-ResHeight,ResWidth,ResHeight);
		else if(_type == "cc")
			return new Rect(Screen.width/2 - ResX/2 - ResWidth/2,Screen.height/2- ResY/2 - ResHeight/2,ResWidth,ResHeight);
		else if(_type == "ct" || _type == "tc")
			return new Rect(Screen.width/2 - ResX/2 - ResWidth/2,0+ResY,ResWidth,ResHeight);
		
		else if(_type == "lc" || _type == "cl")
			return new Rect(0+ResX,Screen.height/2- ResY/2 - ResHeight/2,ResWidth,ResHeight);
		else if(_type == "rc" || _type == "cr")
			return new Rect(Screen.width-ResX-ResWidth,Screen.height/2- ResY/2 - ResHeight/2,ResWidth,ResHeight);
		else if(_type == "free")
			return new Rect(ResX,ResY,ResWidth,ResHeight);
		return ret1;
	}
}
