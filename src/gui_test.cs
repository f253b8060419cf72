/*
 * Draws a loading screen of layered textures on every GUI pass. Each texture is sized and placed
 * by this class's own ResizeGUI, which maps a rect from design space onto the screen and anchors
 * it with a short code.
 */
using UnityEngine;

public class gui_test : MonoBehaviour {
	public Texture2D bg;
	public Texture2D logo;
	public Texture2D downloading_text;
	public Texture2D loading_text;
	public Texture2D empty_box1;
	public Texture2D full_box;
	public Texture2D left_mask;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
	{
		// The 2048×1536 background is scaled with the same factor as everything else, so on a
		// 1024×768 screen it becomes about 1966×1475 and overflows the screen on every side.
		GUI.DrawTexture(ResizeGUI(new Rect ( 0,0,2048,1536 ),"cc"), bg );
		GUI.DrawTexture(ResizeGUI(new Rect ( 0,239,616,218 ),"cc"), logo );
		GUI.DrawTexture(ResizeGUI(new Rect ( 0,-114,443,35 ),"cc"), loading_text );
		// With "cc" a positive x moves a texture left by half its scaled value, so full_box at
		// 1402 sits left of the centred empty_box1.
		GUI.DrawTexture(ResizeGUI(new Rect ( 1402,-239,700,76 ),"cc"), full_box );
		GUI.DrawTexture(ResizeGUI(new Rect ( 1687,-239,985,96 ),"cc"), left_mask );
		// Drawn last, so it sits on top of the bar textures before it.
		GUI.DrawTexture(ResizeGUI(new Rect ( 0,-239,702,78 ),"cc"), empty_box1 );
	}
	 public static Rect ResizeGUI(Rect _rect,string _type)
		{
				float FinalWidth,FinalHeight,FinalX,FinalY;
				Rect rr=new Rect(0,0,0,0);
				// Portrait scales by width over 1280, landscape by height over 800, so a design
				// rect keeps its proportions on any screen.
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
						// "free" places the rect from the top-left like "tl", and any other code
						// gives a zero rect.
						rr= new Rect (FinalX ,FinalY, FinalWidth, FinalHeight);	
				}
				
				return rr;
		}
}
