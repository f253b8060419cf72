/*
 * Draws a full-screen progress and error overlay with Unity's immediate-mode GUI, choosing what to
 * show from the string in state. Callers start it through the public Show methods, which store the
 * WWW, the main1 entry or the counts to read from, plus a cancel_id. OnGUI then reads that
 * progress on every GUI call and places each element through ResizeGUI, which scales design
 * coordinates to the screen. The overlay draws only while the attached Camera's depth is above 9,
 * so the button handlers hide it by lowering a camera depth and setting state back to null.
 * Several Show methods switch off Interface_1's audio GUI and keep its earlier value, so that some
 * handlers can restore it.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	/// <summary>
	/// cb_text is drawn in every state, anchored bottom-centre just above the screen edge.
	/// </summary>
	public Texture2D b_right , b_left , cb_text, dw_color;
	public float ppp;
    public int x1;
	public int x2;
	public int x3;
	public int x4;
	public int y1;
	public int y2;
	public int y3;
	public int y4;
	/// <summary>
	/// Travel of the bar fill in design units. The fill is offset by progress*w1 - w1, so it sits
	/// w1 units to the left at progress 0 and at its home position at progress 1.
	/// </summary>
	public int w1;
	public int xx1;
	public int xx2;
	public int xx3;
	public int xx4;
	public int xx5;
	public int xx6;
	public int xx7;
	public int xx10;
	public int yy1;
	public int yy0;

	public int y_error;
	/// <summary>
	/// Design-unit offset of the invisible OK button on the error screens, applied through
	/// ResizeGUI with centre anchoring.
	/// </summary>
	public int x_OK;
	public int y_OK;
	public Texture2D naghsh, LCadr,RCadr ,cancel ,bg,bg2, logo,back_pixel;
	public Texture2D khatevasat;
	public  Texture2D downloading_text, loading_text, loading_text_2, error_1_no_internet_text, error_2_during_download_text, error_3_during_load_text,error_4_server_not_available;
	public Texture2D empty_box1, full_box; 
	public Texture2D left_right_mask;
	/// <summary>
	/// Digit images indexed by the value shown. The percent readout can reach index 100, so the
	/// array needs 101 entries to show a finished download.
	/// </summary>
	public Texture2D[] numbers_texture;
	public Texture2D percent_texture;
	public Texture2D slash_texture;
	public Texture2D obsatia;
	/// <summary>
	/// Style for the invisible buttons. Each button has an empty label, so only this style decides
	/// what, if anything, appears over the cancel and OK images.
	/// </summary>
	public GUIStyle style1;
	public GUIStyle style2;
	/// <summary>
	/// Assigned at the start of every OnGUI call, so buttons drawn without style1 take this skin's
	/// button look.
	/// </summary>
	public GUISkin minetia_style;

	/// <summary>
	/// Total item count shown left of the slash; it is used directly as an index into
	/// numbers_texture.
	/// </summary>
	int download_item_number;
	int load_item_number;
	/// <summary>
	/// Current item counter, shared by the download states and the load state.
	/// </summary>
	int current_number;
	/// <summary>
	/// Three indices into m1.web_obj's jagged array that pick the download shown in the main1
	/// state.
	/// </summary>
	int[] index = new int[3];
	/// <summary>
	/// Load fraction computed by ShowLoadProgressBar and clamped to at most 1.
	/// </summary>
	float percent;
	/// <summary>
	/// Selects the OnGUI case. A null or unknown value falls to the default case, which shows only
	/// the loading text.
	/// </summary>
	public string state = null;
	/// <summary>
	/// In the download and error states, this chooses which cancel or OK button appears and what
	/// pressing it resets. A value that no branch tests leaves the screen without a button.
	/// </summary>
	string cancel_id;
	main1 m1;
	WWW WWW_normal_download = null;
	WWW www_standard_multi;
	GameObject itween_container;
	/// <summary>
	/// Written by tweenOnUpdateCallBack while the virtual load tweens run.
	/// ShowVirtualLoadProgressBar does not reset it to 0.
	/// </summary>
	float virtual_load_progress=0;
	/// <summary>
	/// Interface_1.audio_gui_is_enable as it was when a Show method cleared it; the handlers that
	/// restore audio copy it back.
	/// </summary>
	bool prev_audio_gui_is_enable;

	/// <summary>
	/// Cached in Start from the GameObject named PersistentObject. Several handlers look that
	/// object up again rather than use this field.
	/// </summary>
	PersistentScript1 ps1;




	/// <summary>
	/// Must run before any handler touches ps1. It also creates an empty itween_container
	/// GameObject that hosts the tweens of ShowVirtualLoadProgressBar.
	/// </summary>
	void Start() {
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        itween_container = new GameObject("itween_container");
        state = null;
	}

	void Update() {
		
	}

	/// <summary>
	/// Called once per GUI event, so each button is drawn and checked for a press in the same call.
	/// Changes a handler makes to state or to the camera depth show from the next call onward.
	/// </summary>
	void OnGUI() { 
		GUI.skin = minetia_style;
		// A depth of -3 puts this overlay above OnGUI scripts that use a higher depth value.
		GUI.depth = -3;
		// The whole overlay depends on this camera's depth. Handlers that set it to -10 hide every
		// state at once, not only the current one.
		if (GetComponent<Camera>().depth>9f)
        {
			// back_pixel is stretched over the whole screen to cover what lies behind the overlay.
			GUI.DrawTexture(new Rect(0,0,Screen.width , Screen.height) , back_pixel);
			GUI.DrawTexture(ResizeGUI(new Rect(0,140,458,44),"cb") , cb_text);
			switch (state) 
			{ 
			case "has_download_from_main1":
				// The group clips its contents to the bar strip, and rectangles inside it are
				// relative to the group, hence the tl anchor. The fill is as wide as the empty box
				// and slides in from the left: with w1 = 920 and progress 0.25 it starts at -690
				// design units, so 230 units show.
				GUI.BeginGroup ( ResizeGUI(new Rect(0,y2,920,15),"cc" ));
				GUI.DrawTexture ( ResizeGUI(new Rect(0, 0, 920, 15),"tl" ), empty_box1);
				GUI.DrawTexture ( ResizeGUI(new Rect(m1.web_obj[index[0]][index[1]][index[2]].progress*w1 - w1, 0, 920, 15),"tl" ), full_box);
				GUI.EndGroup ();
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,247,37),"cc")	 , downloading_text);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1 , yy0 , 160 , 110),"cc")  ,percent_texture);
				// The item counter reads as current / total: total at xx2, slash at xx3 and
				// current at xx4, with the thin khatevasat texture at x -30.
				GUI.DrawTexture(ResizeGUI(new Rect(xx2 , yy1 , 160 , 110),"cc")  ,numbers_texture[download_item_number]);
				GUI.DrawTexture(ResizeGUI(new Rect(xx3 , yy1 , 160 , 110),"cc")  ,slash_texture);
				GUI.DrawTexture(ResizeGUI(new Rect(-30 , yy1 , 2 , 50),"cc")  ,khatevasat);
				// Finds the first i not below current_number. This draws
				// numbers_texture[current_number] for values 0 to 99, numbers_texture[0] for a
				// negative value, and nothing for 100 or more.
				for(int i = 0 ; i<100 ;i++)
				{
					if(current_number <= i)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx4 , yy1 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
				// Percent digit: the first i with progress < (i+1)/100 is the whole percent. For
				// example, progress 0.347 stops at i = 34, while progress 1.0 passes only at i =
				// 100.
				for (int i = 0; i < 101;i++)
				{
					if(m1.web_obj[index[0]][index[1]][index[2]].progress < (i+1f)/100f)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7 , yy0 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
					
				// The cancel image is 111 by 181 design units, but the invisible button over it is
				// 900 by 300, which gives a wider touch area.
				GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
				if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb") ,string.Empty, style1)) 
				{
					// Disposes the entry's request before dropping the reference. It then clears
					// ps1's in-memory dictionaries and tracker name, and destroys parent_cube and
					// every main1 object, m1 included.
					m1.web_obj [index[0]][index[1]][index[2]].Dispose ();
					m1.web_obj [index[0]][index[1]][index[2]] = null;
					ps1.jsonInRamDic.Clear();
					ps1.main1ContainerInRamDic.Clear();
					ps1.current_name_tracker = null;
					main1[] all_main1 = (main1[])FindObjectsOfType(typeof(main1)); 
					Destroy(GameObject.Find("parent_cube"));
					foreach (main1 item in all_main1)
						Destroy(item.gameObject);
					// Lowers the fourth camera in CameraContainer and clears Main_Camera_Above. If
					// that camera is not this object's own, the overlay stays up, and with state
					// null it shows only the loading text.
					GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
					GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;

					state = null;
					// Restores the audio flag saved by ShowDownloadProgressBar. This needs an
					// Interface_1 in the scene.
					if (prev_audio_gui_is_enable)
						FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
					else
						FindObjectOfType<Interface_1>().audio_gui_is_enable = false;

				}
				break;

			// Same bar and readouts as the main1 case, but read from www_standard_multi. The
			// heading shows downloading_text for data_set_download_id and loading_text_2
			// otherwise.
			case "has_standard_multi_download":
				GUI.BeginGroup ( ResizeGUI(new Rect(0,y2,920,15),"cc" ));
				GUI.DrawTexture ( ResizeGUI(new Rect(0, 0, 920, 15),"tl" ), empty_box1);
				GUI.DrawTexture ( ResizeGUI(new Rect(www_standard_multi.progress*w1 - w1, 0, 920, 15),"tl" ), full_box);
				GUI.EndGroup ();
				if(cancel_id == "data_set_download_id")
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,247,37),"cc")	 , downloading_text);
				else
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,585,45),"cc")	 , loading_text_2);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1 , yy0 , 160 , 110),"cc")  ,percent_texture);
				GUI.DrawTexture(ResizeGUI(new Rect(xx2 , yy1 , 160 , 110),"cc")  ,numbers_texture[download_item_number]);
				GUI.DrawTexture(ResizeGUI(new Rect(xx3 , yy1 , 160 , 110),"cc")  ,slash_texture);
				GUI.DrawTexture(ResizeGUI(new Rect(-30 , yy1 , 2 , 50),"cc")  ,khatevasat);
				for(int i = 0 ; i<100 ;i++)
				{
					if(current_number <= i)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx4 , yy1 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
				for (int i = 0; i < 101;i++)
				{
					if(www_standard_multi.progress < (i+1f)/100f)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7 , yy0 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
				// trackable_touched_in_first_id tears down the main1 content as in the case above.
				// data_set_download_id and other/Other only reset touch flags and hide this
				// overlay.
				if(cancel_id == "trackable_touched_in_first_id")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb") ,string.Empty, style1)) 
					{
						www_standard_multi.Dispose ();
						www_standard_multi = null;
						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker = null;
						main1[] all_main1 = (main1[])FindObjectsOfType(typeof(main1)); 
						Destroy(GameObject.Find("parent_cube"));
						foreach (main1 item in all_main1)
							Destroy(item.gameObject);
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
					}
				}
				else if(cancel_id == "data_set_download_id")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb") ,string.Empty, style1)) 
					{
						// The request is disposed before its reference is cleared, so this state
						// must not be drawn again without a new Show call.
						www_standard_multi.Dispose ();
						www_standard_multi = null;
						// Touch and loading flags are cleared only on the Interface_1 and
						// ArchiveController that exist. Setting this camera's depth to -10 then
						// stops the overlay at the check at the top of OnGUI.
						if (FindObjectOfType<Interface_1> ())
				            	FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;

					}
				}
					else if(cancel_id == "other" || cancel_id == "Other")
				{
					// This branch also clears Interface_1.archive_touched, which the
					// data_set_download_id branch leaves alone.
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb") ,string.Empty, style1)) 
					{
						www_standard_multi.Dispose ();
						www_standard_multi = null;
						if (FindObjectOfType<Interface_1> ()) {
							FindObjectOfType<Interface_1> ().touched = false;
							FindObjectOfType<Interface_1> ().archive_touched = false;
						}
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				break;

			// Single-file download: a bar and a percent readout with no item counter. The heading
			// choice is the reverse of the multi case: loading_text_2 for data_set_download_id and
			// downloading_text otherwise.
			case "has_normal_download":
	            GUI.BeginGroup(ResizeGUI(new Rect(0, y2, 920, 15),"cc"));
	            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 920, 15),"tl"), empty_box1);
	            GUI.DrawTexture(ResizeGUI(new Rect(WWW_normal_download.progress * w1 - w1, 0, 920, 15),"tl"), full_box);
	            GUI.EndGroup();
				if(cancel_id == "data_set_download_id")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,585,45),"cc")	 , loading_text_2);
				}
				else
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,247,37),"cc")	 , downloading_text);
				}
				GUI.DrawTexture(ResizeGUI(new Rect(xx1 , yy0 , 160 , 110),"cc")  ,percent_texture);
				for (int i = 0; i < 101;i++)
				{
					if(WWW_normal_download.progress < (i+1f)/100f)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7 , yy0 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
				// The three cancel branches mirror those of the multi-download case but act on
				// WWW_normal_download.
				if(cancel_id == "trackable_touched_in_first_id")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb")  ,string.Empty, style1)) 
					{
						WWW_normal_download.Dispose ();
						WWW_normal_download = null;
						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker = null;
						main1[] all_main1 = (main1[])FindObjectsOfType(typeof(main1)); 
						Destroy(GameObject.Find("parent_cube"));
						foreach (main1 item in all_main1)
							Destroy(item.gameObject);
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
					}
				}
				else if(cancel_id == "data_set_download_id")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb")  ,string.Empty, style1)) 
					{
						WWW_normal_download.Dispose ();
						WWW_normal_download = null;
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;

					}
				}
					else if(cancel_id == "other" || cancel_id == "Other")
				{
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10 , 111 , 181),"cb")  ,cancel);
					if (GUI.Button (ResizeGUI(new Rect(0, xx10, 900, 300), "cb")  ,string.Empty, style1)) 
					{
						WWW_normal_download.Dispose ();
						WWW_normal_download = null;
						// Here the flag resets run only when both an Interface_1 and ps1 exist.
						// The camera depth and state are reset either way.
						if (FindObjectOfType<Interface_1> () && ps1) {
							if (FindObjectOfType<Interface_1> ()) {
								FindObjectOfType<Interface_1> ().touched = false;
							}
							if (FindObjectOfType<ArchiveController> ()) {
								FindObjectOfType<ArchiveController> ()._touched = false;
								FindObjectOfType<ArchiveController> ().archive_loading = false;
							}
                            ps1.Main_Camera_Above = false;
						}
						GetComponent<Camera>().depth = -10f;
						state = null;

					}
				}
				break;

			// Percent readout only, with no bar. It uses the same first-i-below search as the
			// download states, applied to percent.
			case "has_load" :
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,585,45),"cc")	 , loading_text);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1 , yy0 , 160 , 110),"cc")  ,percent_texture);
				for (int i = 0; i < 101;i++)
				{
					if(percent < (i+1f)/100f)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7 , yy0 , 160 , 110),"cc")  ,numbers_texture[i]);
						break;
					}
				}
				break;

			// The fill uses the cc anchor, which subtracts half the x offset. At progress 0 it
			// sits w1/2 design units left of the empty box, and at progress 1 it lies exactly on
			// it. No group clips it here.
			case "has_virtual_load":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,585,45),"cc")	 , loading_text);
				GUI.DrawTexture(ResizeGUI(new Rect(0, y2, 582, 90),"cc"), empty_box1);
				GUI.DrawTexture(ResizeGUI(new Rect(1*(w1 - virtual_load_progress*w1), y2, 582, 90),"cc"), full_box);
				break;


			// Each error screen shows its image and one invisible OK button, whose effect depends
			// on cancel_id. main1_id and trackable_touched_in_first_id lower camera 3 and restore
			// the audio flag. The other values clear touch flags and lower this object's camera.
			case "has_error_1_no_internet" :
				GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,635),"cc")	 , error_1_no_internet_text);
				if (cancel_id == "main1_id")
				{
					// The button area is 1400 by 1000 design units, centred and shifted by x_OK
					// and y_OK.
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }

				}

				else if (cancel_id == "trackable_touched_in_first_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }
				}

				else if (cancel_id == "data_set_download_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				else if (cancel_id == "archive_image_download")
				{
					// Unlike the other branches, this button has no style1, so it draws with the
					// skin's default button style. It is 450 units tall rather than 1000.
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 450),"cc") ,string.Empty))
					{
						// Sets ps1's GUI state to interface_1, then applies the same resets as the
						// data_set_download_id branch.
						ps1._gui_state = "interface_1";
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				break;

			case "has_error_2_during_download" :
				GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,598),"cc")	 , error_2_during_download_text);
				if (cancel_id == "main1_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
                        GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable && FindObjectOfType<Interface_1>())
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }

				}
				else if (cancel_id == "trackable_touched_in_first_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }
				}
				else if (cancel_id == "data_set_download_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				else if (cancel_id == "archive_image_download")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						ps1._gui_state = "interface_1";
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				break;

			case "has_error_3_during_load" :
				GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,598),"cc")	 , error_3_during_load_text);
				if (cancel_id == "main1_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }

				}
				else if (cancel_id == "trackable_touched_in_first_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
		            }
				}
				else if (cancel_id == "data_set_download_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;

					}
				}
				else if (cancel_id == "pano")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty, style1))
					{
						// pano: pressing OK starts an async load of the scene main_test_1 and
						// hides this overlay. No touch or audio flag is reset.
						Application.LoadLevelAsync("main_test_1");
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				else if (cancel_id == "archive_image_download")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						ps1._gui_state = "interface_1";
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				break;

			// Every button in this case omits style1, so each draws with the skin's button style.
			case "has_error_4_server_not_available" :
				GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,598),"cc")	 , error_4_server_not_available);
				if (cancel_id == "main1_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "trackable_touched_in_first_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10f;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state = null;
						if (prev_audio_gui_is_enable)
							FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
						else
							FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "data_set_download_id")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;

					}
				}
				else if (cancel_id == "archive_image_download")
				{
					if (GUI.Button (ResizeGUI(new Rect(x_OK, y_OK, 1400, 1000),"cc") ,string.Empty))
					{
						ps1._gui_state = "interface_1";
						if (FindObjectOfType<Interface_1> ())
							FindObjectOfType<Interface_1> ().touched = false;
						if (FindObjectOfType<ArchiveController> ()) {
							FindObjectOfType<ArchiveController> ()._touched = false;
							FindObjectOfType<ArchiveController> ().archive_loading = false;	
						}
						ps1.Main_Camera_Above = false;
						GetComponent<Camera>().depth = -10f;
						state = null;
					}
				}
				break;

			// Reached when state is null, which is what every handler leaves behind. It is visible
			// only while this camera's depth is still above 9.
			default :
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,585,45),"cc")	 , loading_text);
				break;
			}
		}
	}

	/// <summary>
	/// Each ShowErrore method only records cancel_id and switches state. None of them changes a
	/// camera or the audio flag, so the screen appears only if this camera's depth is already above
	/// 9.
	/// </summary>
	public void ShowErrore1 (string _cancel_id)
	{
		cancel_id = _cancel_id;
		state = "has_error_1_no_internet";
	}

	public void ShowErrore2 (string _cancel_id)
	{
		cancel_id = _cancel_id;
		state = "has_error_2_during_download";
	}

	public void ShowErrore3 (string _cancel_id)
	{
		cancel_id = _cancel_id;
		state = "has_error_3_during_load";
	}

	public void ShowErrore4 (string _cancel_id)
	{
		cancel_id = _cancel_id;
		state = "has_error_4_server_not_available";
	}

	/// <summary>
	/// Stores the main1 instance and the three web_obj indices that OnGUI reads progress from on
	/// every call, plus the two counter values. It needs an Interface_1 in the scene, since it
	/// reads and clears audio_gui_is_enable without a check. It does not set cancel_id, because the
	/// main1 state never reads it.
	/// </summary>
	public void ShowDownloadProgressBar(main1 _m1,int i, int j, int k, int download_num = 0, int current_num = 0) 
	{
		index [0] = i;
		index [1] = j;
		index [2] = k;
		download_item_number = download_num;
		current_number = current_num;
		m1 = _m1;
		state = "has_download_from_main1";
		prev_audio_gui_is_enable = FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable = false;

    }

	/// <summary>
	/// Same as the main1 variant, but for a standalone WWW and with a cancel_id. The audio flag is
	/// saved and cleared only when an Interface_1 exists; otherwise prev_audio_gui_is_enable keeps
	/// its earlier value.
	/// </summary>
	public void ShowStandardMultiDownloadProgressBar(WWW _www, int download_num, int current_num, string _cancel_id) 
	{
		download_item_number = download_num;
		current_number = current_num;
		www_standard_multi = _www;
		cancel_id = _cancel_id;
		state = "has_standard_multi_download";
		if (FindObjectOfType<Interface_1>() != null)
		{
			prev_audio_gui_is_enable = FindObjectOfType<Interface_1>().audio_gui_is_enable;
			FindObjectOfType<Interface_1>().audio_gui_is_enable = false;	
		}
	}

	/// <summary>
	/// Needs an Interface_1 in the scene. No counters are set, because the normal download state
	/// draws none.
	/// </summary>
	public void ShowNormalDownloadProgressBar(WWW www, string _cancel_id)
    {
		WWW_normal_download = www;
		cancel_id = _cancel_id;
		state = "has_normal_download";
		prev_audio_gui_is_enable = FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
	}

	public void ShowLoadProgressBar (int load_num , int current_num)
	{
		load_item_number = load_num;
		current_number = current_num;
		// Example: load_num 8 and current_num 3 give 0.375, shown as 37. A current_num past
		// load_num, or load_num 0 with a positive current_num (infinity), is clamped to 1. 0 over
		// 0 gives NaN, which passes no comparison, so no digit is drawn.
		percent = (float)current_number/(float)load_item_number;
		if (percent >= 1f)
			percent = 1f;
		state = "has_load";
		if (FindObjectOfType<Interface_1>())
		{
			prev_audio_gui_is_enable = FindObjectOfType<Interface_1>().audio_gui_is_enable;
			FindObjectOfType<Interface_1>().audio_gui_is_enable = false;	
		}
	}

	public void ShowVirtualLoadProgressBar(float time)
	{
        // Fakes progress over time seconds with two eased tweens on itween_container. The first
        // goes from 0 to 0.5 over the first half; after a pause, the second goes from 0.5 to 1,
        // starting at three quarters of time. With time 4, the value reaches 0.5 at 2 s, holds
        // until 3 s and reaches 1 at 4 s.
        iTween.ValueTo(itween_container, iTween.Hash("from", 0, "to", 0.5f,
            "time", time/2f, "onupdatetarget", this.gameObject,
            "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutQuad));

        iTween.ValueTo(itween_container, iTween.Hash("delay", time / 2f + time/4f, "from", 0.5f, "to", 1,
            "time", time/4f, "onupdatetarget", this.gameObject,
			"onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutQuad));

		state = "has_virtual_load";
		prev_audio_gui_is_enable = FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable = false;
	}

    /// <summary>
    /// Named as a string in the tween hashes as the onupdate method, so renaming it stops the
    /// virtual bar without a compile error.
    /// </summary>
    void tweenOnUpdateCallBack(float newValue)
    {
    	virtual_load_progress = newValue;
    }

    /// <summary>
    /// Maps a rectangle in design units to screen pixels, scaling position and size by the same
    /// factor. For example, on a 1920 by 1080 screen the factor is 1080/1600 = 0.675, so 920 units
    /// become 621 pixels.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type) 
	{
		float fx,fy,fw,fh;
		Rect myRect = new Rect(0,0,0,0);
		// Portrait and square screens scale by width against 2560, and landscape screens by height
		// against 1600, so the shorter side drives the scale in both cases.
		if (Screen.width <= Screen.height) 
		{
			fw = Screen.width * _rect.width / 2560;
			fh = Screen.width * _rect.height / 2560;
			fx = Screen.width * _rect.x / 2560;
			fy = Screen.width * _rect.y / 2560;
		}
		else 
		{
			fw = Screen.height * _rect.width / 1600;
			fh = Screen.height * _rect.height / 1600;
			fx = Screen.height * _rect.x / 1600;
			fy = Screen.height * _rect.y / 1600;			
		}
		// The anchor code is two letters in either order, or free. Offsets count inward from the
		// anchored edges. On a centred axis the offset is halved and moves the rectangle left or
		// up. For cc, 247 units on 1920 by 1080 gives width 166.725 and x = 960 - 83.36, about
		// 876.6.
		if (_type == "lt" || _type == "tl")//left_top
			myRect = new Rect(0 + fx, 0 + fy, fw, fh);

		else if (_type == "lb" || _type == "bl")//left_bottom
			myRect = new Rect(0  + fx  , Screen.height - fy - fh, fw, fh);

		else if (_type == "rt" || _type == "tr")//right_top
			myRect = new Rect(Screen.width - fx - fw, 0  + fy, fw, fh);

		else if (_type == "rb" || _type == "br")//right_bottom
			myRect = new Rect(Screen.width - fx - fw, Screen.height - fy - fh, fw, fh);

		else if (_type == "cb" || _type == "bc")//center_bottom
			myRect = new Rect(Screen.width/2 - fx/2 - fw/2, Screen.height - fy - fh, fw, fh);

		else if (_type == "cc")//center_center
			myRect = new Rect(Screen.width/2 - fx/2 - fw/2, Screen.height/2 - fy/2 - fh/2, fw, fh);

		else if (_type == "ct" || _type == "tc")//center_top
			myRect = new Rect(Screen.width/2 - fx/2 - fw/2, 0 + fy, fw, fh);

		else if (_type == "lc" || _type == "cl")//left_center
			myRect = new Rect(0 + fx  , Screen.height/2 - fy/2 - fh/2, fw, fh);

		else if (_type == "rc" || _type == "cr")//right_center
			myRect = new Rect(Screen.width - fx - fw, Screen.height/2 - fy/2 - fh/2, fw, fh);

		else if (_type == "free")
			myRect = new Rect(fx, fy, fw, fh);

		// An unknown anchor code returns the zero-size rectangle, so anything drawn with it does
		// not appear.
		return myRect;
	}
}
