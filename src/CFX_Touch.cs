/*
 * Runs a full-screen IMGUI slideshow in which two slides are drawn side by side and shifted by
 * x_new. An iTween ValueTo moves x_new from 0 to ±1600 over one second. goNext and goPerv move the
 * slide indices, set is_moving, start that tween and, while rotating is on, start a coroutine that
 * repeats the same direction three seconds later. MovingFinished clears is_moving, and every entry
 * point (drag, side buttons, play toggle, timer) checks is_moving so only one transition runs at a
 * time. ResizeGUI turns design-space rects into screen rects for every draw.
 */
using UnityEngine;
using System.Collections;

public class CFX_Touch : MonoBehaviour 
{
	
	private bool rotating = true;
	public Texture2D main_bg;
	public Texture2D slideshow_bg;
	public Texture2D play_btn;
	public Texture2D Home;
	public Texture2D[] SlideArray;
	private int current_slide;
	private int next_slide;
	private int perv_side;
	private int my_slide;
	/// <summary>
	/// Holds "next" or "perv"; it picks which slide pair OnGUI draws and which direction wait()
	/// repeats.
	/// </summary>
	private string Moving_status;
	/// <summary>
	/// True from the start of a step until iTween calls MovingFinished; while it is set, new steps
	/// are ignored.
	/// </summary>
	private bool is_moving;
	private int player_time=2;
	/// <summary>
	/// Makes the first step keep the indices Start set (0 and 1) instead of advancing them.
	/// </summary>
	private bool is_first_time=true;
	/// <summary>
	/// Current tween value: 0 up to 1600 when going forward, 0 down to -1600 when going back.
	/// </summary>
	private int x_new;
	/// <summary>
	/// Start offset of the incoming slide, chosen so that x_old - x_new reaches about 0 when the
	/// tween ends.
	/// </summary>
	private int x_old;
	private int stayTime=2;
	public GameObject MyGui;
	private int i;	
	private int z;
	private bool newPivot;
	private Vector3 deltaPosition;
	
	void Start()
	{
		
		// Because is_first_time skips the increment, this first goNext slides slide 0 out and
		// slide 1 in.
		current_slide=0;
		next_slide=1;
		Moving_status="next";
		goNext();
	}
	//EasyTouch Override
	#region Easy Touch Instance Custom Event Use
	void OnEnable()
	{		
		// Each handler added here is removed in UnsubscribeEvent, which runs from both OnDisable
		// and OnDestroy; removing a handler that is not subscribed does nothing for C# events.
		EasyTouch.On_TouchStart+=new EasyTouch.TouchStartHandler(On_TouchStart);
		EasyTouch.On_TouchDown+=new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_Cancel+=new EasyTouch.TouchCancelHandler(On_Cancel);
		EasyTouch.On_Cancel2Fingers+=new EasyTouch.Cancel2FingersHandler(On_Cancel2Fingers);
		EasyTouch.On_TouchUp +=new EasyTouch.TouchUpHandler(On_TouchUp);
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart-=new EasyTouch.TouchStartHandler(On_TouchStart);
		EasyTouch.On_TouchDown-=new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_Cancel-=new EasyTouch.TouchCancelHandler(On_Cancel);
		EasyTouch.On_Cancel2Fingers-=new EasyTouch.Cancel2FingersHandler(On_Cancel2Fingers);
		EasyTouch.On_TouchUp -=new EasyTouch.TouchUpHandler(On_TouchUp);
	}
	void On_Cancel2Fingers(Gesture gesture){		
		// Flags the next single-finger touch to take a new pivot after a cancel.
		if (gesture.touchCount>0)
			newPivot=true;
	}
	
	/// <summary>
	/// On_s the cancel.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	void On_Cancel(Gesture gesture){

		if (gesture.touchCount>0)
			newPivot=true;
	}

	void On_TouchStart (Gesture gesture)
	{
				
	}
					
	void On_TouchUp (Gesture gesture)
	{

	}	
		
	void On_TouchDown(Gesture gesture)
	{
		// Only one-finger drags change slides.
		if (gesture.touchCount==1 ){


			Vector3 curTouch= gesture.GetTouchToWordlPoint(1f);
			if (newPivot==true){
				deltaPosition=curTouch-transform.position;		
				newPivot=false;
			}
			// Only the sign of the x component decides the step: positive runs goNext and negative
			// runs goPerv; zero does nothing.
			deltaPosition=Time.deltaTime*gesture.deltaPosition*8;
			if(deltaPosition.x>0 && !is_moving){
				


				goNext();
			
			}
			if(deltaPosition.x<0 && !is_moving)
			{

				goPerv();
			}
		}
	}
	#endregion Easy Touch Instance Custom Event Use

	void OnGUI()
	{

                 
         // Inside this centred 1000×600 design group, the left and right 100-unit strips act as
         // full-height previous and next buttons.
         GUI.BeginGroup(ResizeGUI(new Rect(0, 0, 1000, 600),"cc"));		
		   if (GUI.Button(ResizeGUI(new Rect(0, 0, 100,600),"tl"), "perv") && !is_moving)
		{
				
			
			goPerv();
		}

		if ((GUI.Button(ResizeGUI(new Rect(900, 0, 100,600),"tl"), "next")) && !is_moving)
		{

			goNext();
		
						
		
		}
		

         GUI.EndGroup();
	
		// The play button toggles autoplay, and StopAllCoroutines cancels any pending timed step;
		// resuming starts a step at once if none is running.
		if (GUI.Button(ResizeGUI(new Rect(0, -670, 140,100),"cc"), "play"))
		{
			rotating=!rotating;
			StopAllCoroutines();
			if(rotating && !is_moving){
				goNext();
			}

		}
		   
        // Later draws cover earlier ones: background halves, then slides, then the slideshow_bg
        // frame, then the paused icon and the Home art.
        GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1024,1024),"lc"),main_bg);
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1024,1024),"rc"),main_bg);
		// Under "cc" a positive x moves the rect left by half its scaled value. At x_new 800 the
		// incoming slide sits at offset 800 and the outgoing one at -799; at 1600 they end at 0
		// and -1599.
		if(Moving_status=="next"){
		GUI.DrawTexture(ResizeGUI(new Rect(x_old-x_new , 0 , 800, 600),"cc"),SlideArray[next_slide]);
		GUI.DrawTexture(ResizeGUI(new Rect(1-x_new , 0 , 800, 600),"cc"),SlideArray[current_slide]);
		}
		// Going back, the incoming slide runs from -1601 to -1 and the outgoing my_slide from -1
		// to 1599 as x_new falls to -1600.
		if(Moving_status=="perv"){
		GUI.DrawTexture(ResizeGUI(new Rect(x_old-x_new , 0 , 800, 600),"cc"),SlideArray[next_slide]);
		GUI.DrawTexture(ResizeGUI(new Rect(-1-x_new , 0 , 800, 600),"cc"),SlideArray[my_slide]);
		}
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 899,800),"cc"),slideshow_bg);
	
		if(!rotating){GUI.DrawTexture(ResizeGUI(new Rect(-5,-675,30,30),"cc"),play_btn);}
        // Loads the scene at build index 2.
        if(GUI.Button(ResizeGUI(new Rect(0, 0, 100, 65), "rt"), "Home"))
        Application.LoadLevel(2);
        GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 111, 83), "tr"), Home);
    }
	
	void goPerv()
	{
		
		if(!is_moving)
			{

				StopAllCoroutines();		
				Moving_status="perv";
				is_moving=true;
				x_old=-1601;
				x_new=0;
				if(is_first_time==false)
				{
					// my_slide keeps the slide now leaving the screen, because the "perv" pair is
					// drawn from my_slide and next_slide.
					my_slide=next_slide;
					current_slide--;
					// Wraps below zero to the last slide, so with 5 slides index 0 becomes 4.
					if(current_slide<0){
						current_slide=SlideArray.Length-1;
		}
				
				
					next_slide--;
					if(next_slide<0){
						next_slide=SlideArray.Length-1;
		}
				}else
				{
					my_slide=0;
					next_slide=next_slide-2;
					if(next_slide<0){
						next_slide=SlideArray.Length-1;
					
					}
					is_first_time=false;
				}
				// iTween calls tweenOnUpdateCallBack on this object every frame and MovingFinished
				// once it ends.
				iTween.ValueTo (MyGui, iTween.Hash ("from",0, "to",-1600, "time", 1f, 
			                                    "onupdatetarget",gameObject , "onupdate", "tweenOnUpdateCallBack","oncomplete","MovingFinished",
			                                    "oncompletetarget", gameObject,
			                                    "easetype", iTween.EaseType.easeInOutQuint));
				StopAllCoroutines();
				// Restarting the timer here means any manual step also pushes the next automatic
				// step back to three seconds.
				if(rotating==true){
					StartCoroutine(wait());}
			}
		
	}
	
	void goNext()
	{
		if(!is_moving)
		{
			StopAllCoroutines();
			Moving_status="next";
			is_moving=true;
			x_old=1600;
			x_new=0;
			if(is_first_time==false)
			{
				current_slide++;
				// Wraps past the end, so with 5 slides index 4 becomes 0.
				if(current_slide>SlideArray.Length-1)
				{
					current_slide=0;
					
				}
				next_slide++;
				if(next_slide>SlideArray.Length-1)
				{
					next_slide=0;
				}
			}else
			{
				
				is_first_time=false;
				
			}
			iTween.ValueTo (MyGui, iTween.Hash ("from",0, "to",1600, "time", 1f,
			                                    "onupdatetarget",gameObject , "onupdate", "tweenOnUpdateCallBack","oncomplete","MovingFinished",
			                                    "oncompletetarget", gameObject,
			                                    "easetype", iTween.EaseType.easeOutQuad));
		
			StopAllCoroutines();
			if(rotating==true){
				StartCoroutine(wait());
			}

		}
	}	
	IEnumerator wait() 
	{
		// The tween lasts one second, so after three seconds is_moving is normally false. The last
		// direction is repeated, so after a backward step autoplay keeps going backward.
		yield return new WaitForSeconds(3);
		if(Moving_status=="next" && !is_moving){
		goNext();}
		if(Moving_status=="perv" && !is_moving){
			goPerv();}
	}
	
	void tweenOnUpdateCallBack(int newValue){
		// Sets is_moving on every frame as well, so it stays true until MovingFinished runs.
		is_moving=true;
		x_new=newValue;}
	
	void MovingFinished(){
		is_moving=false;}
	//GUI Auido Scaler	
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		// Design space is 1280 wide in portrait and 800 high in landscape; a square screen counts
		// as portrait. On a 1024×768 screen the factor is 768/800 = 0.96.
		float FinalWidth,FinalHeight,FinalX,FinalY;
		Rect rr=new Rect(0,0,0,0);
		if (Screen.width<=Screen.height)
		{
			FinalWidth=Screen .width  *_rect.width/1280;
			FinalHeight=Screen.width *_rect.height/1280;
			FinalX =Screen .width *_rect.x /1280;
			FinalY=Screen.width *_rect.y /1280;
		}else
		{
			FinalWidth=Screen .height *_rect.width /800;
			FinalHeight=Screen.height *_rect.height/800;
			FinalX =Screen .height *_rect.x /800;
			FinalY=Screen.height *_rect.y /800;
		}
		// The anchor code accepts its two letters in either order. A "b" or "r" offset is measured
		// inward from that edge, a centre axis subtracts half the offset, and an unknown code
		// returns a zero rect.
		if(_type=="lt"||_type=="tl")
		{
			rr= new Rect (0+FinalX,0+FinalY,FinalWidth,FinalHeight);
		}else if (_type=="lb"||_type=="bl")
		{
			rr= new Rect (0+FinalX,Screen.height -FinalY-FinalHeight,FinalWidth ,FinalHeight);	
		}else if(_type=="rt"||_type=="tr")
		{
			rr= new Rect (Screen.width -FinalX-FinalWidth,0+FinalY,FinalWidth ,FinalHeight);	
		}else if (_type=="rb"||_type=="br" )
		{
			rr= new Rect (Screen.width-FinalX-FinalWidth,Screen.height-FinalY-FinalHeight,FinalWidth ,FinalHeight);	
		}else if(_type=="cb"||_type=="bc" )
		{
			rr= new Rect (Screen.width/2-FinalX/2-FinalWidth/2,Screen.height -FinalY-FinalHeight,FinalWidth ,FinalHeight);	
		}else if(_type=="cc")
		{
			// Tracing (0,0,800,600) on 1024×768: the size becomes 768×576, x = 512 - 0 - 384 = 128
			// and y = 384 - 288 = 96.
			rr= new Rect (Screen.width/2-FinalX/2-FinalWidth/2,Screen.height/2-FinalY/2-FinalHeight/2,FinalWidth ,FinalHeight);	
		}else if (_type=="ct"||_type=="tc")
		{
			rr= new Rect (Screen.width/2-FinalX/2-FinalWidth/2,0+FinalY,FinalWidth ,FinalHeight);	
		}else if (_type=="lc"||_type=="cl")
		{
			rr= new Rect (0+FinalX,Screen.height/2-FinalY/2-FinalHeight/2,FinalWidth ,FinalHeight);	
		}else if (_type=="rc"||_type=="cr")
		{
			rr= new Rect (Screen.width-FinalX-FinalWidth,Screen.height/2-FinalY/2-FinalHeight/2,FinalWidth ,FinalHeight);	
		}else if (_type=="free") 
		{
			rr= new Rect (FinalX ,FinalY, FinalWidth, FinalHeight);	
		}
		
		return rr;
	}
}
