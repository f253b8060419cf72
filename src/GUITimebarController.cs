/*
 * Draws a bottom audio bar with IMGUI for one AudioSource and turns touches on it into play,
 * pause, seek and a save request. OnGUI redraws each frame from ad.time. The EasyTouch handlers
 * subscribed in OnEnable change play_flag, ad.time or the tweened hand_x and prgBar_Width.
 * is_moving acts as a lock: On_TouchUp sets it, the tween callbacks write the positions, and
 * MovingFinished clears it.
 */
using UnityEngine;



public class GUITimebarController : MonoBehaviour {


	private int bg_height = 94;
	private int line_height = 7;
	private int hand_height = 35;




	private Texture2D play_texture;
	private Texture2D pause_texture;
	private Texture2D bg_texture;
	private Texture2D hand_texture;
	private Texture2D line_texture;
	private Texture2D RDive_texture;
	private Texture2D progress_line_texture;

	public AudioSource ad;
	public bool play_flag;
	public int num;

	private bool is_moving;

	private int rDive_Width;
	private int hand_x;
	private float prgBar_Width;
	private float RLDivWHRate;



	//--------------------------------------------------
	void Start () {

		// Side buttons are 1.5744681 times as wide as the bar is tall, so a 94 px bar gives
		// buttons of about 148 px, with the track running between them.
		rDive_Width = (int)(bg_height*1.5744681f);
		RLDivWHRate = 1.5744681f;

		play_texture = Resources.Load("Images/play") as Texture2D;
		pause_texture = Resources.Load("Images/pause") as Texture2D;
		bg_texture = Resources.Load("Images/bg_sound") as Texture2D;
		hand_texture = Resources.Load("Images/hand_sound") as Texture2D;
		line_texture = Resources.Load("Images/line_sound") as Texture2D;
		RDive_texture = Resources.Load("Images/RDiv") as Texture2D;
		progress_line_texture = Resources.Load("Images/progress_line_sound") as Texture2D;

	}
	//--------------------------------------------------
	void OnGUI (){
		GUI.depth = -1;
		GUI.DrawTexture(new Rect(0.0f,(Screen.height-bg_height),Screen.width,bg_height), bg_texture);
		// Integer division matters here: 94/2 = 47 and 7/2 = 3, so the line's top sits 50 px above
		// the screen bottom in GUI coordinates, where y grows downward.
		GUI.DrawTexture(new Rect(bg_height*RLDivWHRate,(Screen.height-bg_height/2-line_height/2),Screen.width-2*rDive_Width,line_height), line_texture);

		if(ad != null){
			// While a seek tween runs, the tweened hand and fill values are drawn instead of being
			// overwritten from ad.time.
			if(!is_moving){
				prgBar_Width = (Screen.width-2*rDive_Width-hand_height)*(ad.time/ad.clip.length);
				hand_x = (int)(ad.time/ad.clip.length*(Screen.width-bg_height*RLDivWHRate-rDive_Width-hand_height)+bg_height*RLDivWHRate);
			}

			GUI.DrawTexture(new Rect(bg_height*RLDivWHRate,(Screen.height-bg_height/2-line_height/2),prgBar_Width,line_height), progress_line_texture);
			GUI.DrawTexture(new Rect(hand_x,(Screen.height-bg_height/2-hand_height/2),hand_height,hand_height), hand_texture);
		}

		GUI.DrawTexture(new Rect(Screen.width-rDive_Width,(Screen.height-bg_height),bg_height*RLDivWHRate,bg_height), RDive_texture);

		if(!play_flag){
			GUI.DrawTexture(new Rect(0.0f,(Screen.height-bg_height),bg_height*RLDivWHRate,bg_height), play_texture);
		}
		else{
			GUI.DrawTexture(new Rect(0.0f,(Screen.height-bg_height),bg_height*RLDivWHRate,bg_height), pause_texture);
		}
	}
	//--------------------------------------------------
	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	//--------------------------------------------------
	void OnDisable(){
		UnsubscribeEvent();
	}
	//--------------------------------------------------
	void OnDestroy(){
		UnsubscribeEvent();
	}
	//--------------------------------------------------
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	//--------------------------------------------------
	public void On_TouchStart(Gesture gesture){
		// Touch y grows upward from the screen bottom, so y < bg_height hits the bar that OnGUI
		// draws at Screen.height - bg_height; the left button toggles play and pause.
		if((gesture.touchCount == 1)&&(gesture.position.x < bg_height*RLDivWHRate)&&(gesture.position.y<bg_height)){
			if(play_flag){
				play_flag = false;
				ad.Pause();
			}
			else{
				play_flag = true;
				ad.Play();
			}
		}
		else if((gesture.touchCount == 1)&&(gesture.position.x > Screen.width-rDive_Width)&&(gesture.position.y<bg_height)){
			// The right button passes 3 and this bar's num to the gallery saver.
			GameObject.FindObjectOfType<DownloadToSaveOnGallery>().DownloadAndSaveAudioOnGallery(3,num);
		}

	}
	//--------------------------------------------------
	public void On_TouchDown(Gesture gesture){
	}
	//--------------------------------------------------
	public void On_TouchUp(Gesture gesture){
		// A release on the track seeks only when no tween is running, so taps during the 0.5 s
		// animation are ignored.
		if((!is_moving)&&(gesture.touchCount == 1)&&(gesture.position.y < bg_height)&&(gesture.position.x > bg_height*RLDivWHRate)&&(gesture.position.x < Screen.width-rDive_Width-hand_height)){
			is_moving = true;

			// Maps x to 0..1 across the hand's travel: with Screen.width 1000 and 148 px buttons
			// the span is 1000-148-35-148 = 669, so x = 482.5 gives 0.5.
			float seek_rate = (gesture.position.x - bg_height*RLDivWHRate)/(Screen.width-rDive_Width-hand_height-bg_height*RLDivWHRate);
			ad.time = ad.clip.length*seek_rate;

			// Only the hand tween's oncomplete clears is_moving; the fill tween has no callback
			// and ends at the same moment.
			iTween.ValueTo(gameObject, iTween.Hash("from", (float)hand_x, "to", gesture.position.x, "time", 0.5, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype",iTween.EaseType.easeInOutQuad, "oncomplete", "MovingFinished","oncompletetarget",gameObject));
			iTween.ValueTo(gameObject, iTween.Hash("from", prgBar_Width, "to", seek_rate*(Screen.width-2*rDive_Width-hand_height), "time", 0.5,"onupdatetarget",gameObject, "onupdate", "tweenOnUpdateCallBack2", "easetype",iTween.EaseType.easeInOutQuad));
		}
	}
	//--------------------------------------------------
	void tweenOnUpdateCallBack(float newValue){
		hand_x = (int)newValue;
	}
	//--------------------------------------------------
	void tweenOnUpdateCallBack2(float newValue){
		prgBar_Width = newValue;
	}
	//--------------------------------------------------
	void MovingFinished(){
		is_moving = false;
	}
}
