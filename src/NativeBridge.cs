/*
 * Runs once at scene start on Android or iOS. On first launch it writes default content-category
 * preferences through Easy Save 2. When auto-update is on, it has the native plugin clear
 * everything and builds a semicolon-separated list of category ids from the enabled checkboxes.
 * The static ResizeGUI helper scales a rectangle by the screen's shorter side and anchors it to an
 * edge, a corner or the centre.
 */
using UnityEngine;
using System.IO;

public class NativeBridge : MonoBehaviour
{
	string path;
    void Start()
    {
		// On every other platform, including the editor, nothing is saved or scheduled.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
            
			// The presence of option1_checkbox shows that defaults were already written. On first
			// run only, auto-update and options 1, 11 and 21 are saved as on and the rest as off,
			// so later runs keep whatever the user changed.
			if(!ES2.Exists("option1_checkbox"))
					{
						ES2.Save(true,"is_autoupdate");
						ES2.Save(true,"option1_checkbox");
						ES2.Save(false,"ad_chekbox");
						ES2.Save(false,"option2_checkbox");
						ES2.Save(false,"option3_checkbox");
						ES2.Save(false,"option4_checkbox");
						ES2.Save(false,"option5_checkbox");
						ES2.Save(false,"option6_checkbox");
						ES2.Save(false,"option7_checkbox");
						ES2.Save(false,"option8_checkbox");
						ES2.Save(false,"option9_checkbox");
						ES2.Save(false,"option10_checkbox");
						ES2.Save(true,"option11_checkbox");
						ES2.Save(false,"option12_checkbox");
						ES2.Save(false,"option13_checkbox");
						ES2.Save(false,"option14_checkbox");
						ES2.Save(false,"option15_checkbox");
						ES2.Save(false,"option16_checkbox");
						ES2.Save(false,"option18_checkbox");
						ES2.Save(false,"option19_checkbox");
						ES2.Save(false,"option20_checkbox");
						ES2.Save(false,"option17_checkbox");
						ES2.Save(true,"option21_checkbox");
						ES2.Save(false,"option22_checkbox");
						ES2.Save(false,"option23_checkbox");
						ES2.Save(false,"option24_checkbox");
					}
            // Built with the platform separator and ends in one, so a file name can be appended
            // directly.
            string savePath =
                Application.persistentDataPath + Path.DirectorySeparatorChar + "FenbeToContent" + Path.DirectorySeparatorChar;

            // Read again on every start, so saving auto-update as false skips this whole block.
            if (ES2.Load<bool>("is_autoupdate"))
            {
                print("start auto update : ####################################################################222222222222222222222222222222222222" + ES2.Load<bool>("is_autoupdate"));
                   string folder = string.Empty;
			// Calls the plugin's clearAll before the list is rebuilt; the first such call also
			// triggers DownloadScheduler's lazy JNI init.
			DownloadScheduler.clearAll();
			// Each enabled option appends a semicolon plus its id, so the string always starts
			// with a separator. With the first-run defaults (options 1, 11 and 21) the result is
			// ";17;25;35", and with nothing enabled it stays empty. Ids follow the order of these
			// checks, not numeric order.
			if (ES2.Load<bool>("option1_checkbox"))
			{
				folder = folder +";17";
			}
			if (ES2.Load<bool>("option2_checkbox"))
			{
				folder = folder + ";48";
			}
			if (ES2.Load<bool>("option3_checkbox"))
			{
				folder = folder + ";39";
			}
			if (ES2.Load<bool>("option4_checkbox"))
			{
				folder = folder + ";40";
			}
			if (ES2.Load<bool>("option5_checkbox"))
			{
				folder = folder + ";41";
			}
			if (ES2.Load<bool>("option6_checkbox"))
			{
				folder = folder + ";42";
			}
			if (ES2.Load<bool>("option7_checkbox"))
			{
				folder = folder + ";43";
			}
			if (ES2.Load<bool>("option8_checkbox"))
			{
				folder = folder +";44";
			}
            if (ES2.Load<bool>("option9_checkbox"))
            {
                folder = folder + ";45";
            }
			 if (ES2.Load<bool>("option10_checkbox"))
            {
                folder = folder + ";24";
            }
			if (ES2.Load<bool>("option11_checkbox"))
			{
				folder = folder + ";25";
			}
			if (ES2.Load<bool>("option12_checkbox"))
			{
				folder = folder + ";26";
			}
			if (ES2.Load<bool>("option13_checkbox"))
			{
				folder = folder + ";27";
			}
			if (ES2.Load<bool>("option14_checkbox"))
			{
				folder = folder + ";28";
			}
			if (ES2.Load<bool>("option15_checkbox"))
			{
				folder = folder +";29";
			}
            if (ES2.Load<bool>("option16_checkbox"))
            {
                folder = folder + ";30";
            }
			if (ES2.Load<bool>("option17_checkbox"))
			{
				folder = folder + ";31";
			}
			if (ES2.Load<bool>("option18_checkbox"))
			{
				folder = folder + ";32";
			}
			if (ES2.Load<bool>("option19_checkbox"))
			{
				folder = folder + ";33";
			}
			if (ES2.Load<bool>("option20_checkbox"))
			{
				folder = folder + ";34";
			}
			if (ES2.Load<bool>("option21_checkbox"))
			{
				folder = folder +";35";
			}
            if (ES2.Load<bool>("option22_checkbox"))
            {
                folder = folder + ";36";
            }
			if (ES2.Load<bool>("option23_checkbox"))
			{
				folder = folder + ";37";
			}
			if (ES2.Load<bool>("option24_checkbox"))
			{
				folder = folder + ";38";
			}
            }
		}
    }
	
	void OnGUI()
	{
		
	}

	/// <summary>
	/// The scale factor comes from the screen's shorter side: portrait divides Screen.width by 2560
	/// and landscape divides Screen.height by 1600. Example: a 1080×1920 portrait screen turns a
	/// width of 256 into 1080·256/2560 = 108 pixels, while a 1920×1080 landscape screen gives
	/// 1080·256/1600 = 172.8. x and y are scaled the same way and then used as offsets from the
	/// chosen anchor.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, string _type)
	{
		float FinalWidth;
		float FinalHeight;
		float FinalX;
		float FinalY;
		
		Rect ABR = new Rect (0f, 0f, 0f, 0f);
		
		if (Screen.width <= Screen.height) {
			FinalWidth = Screen.width * _rect.width / 2560f;
			FinalHeight = Screen.width * _rect.height / 2560f;
			FinalX = Screen.width * _rect.x / 2560f;
			FinalY = Screen.width * _rect.y / 2560f;
		} else {
			FinalWidth = Screen.height * _rect.width / 1600f;
			FinalHeight = Screen.height * _rect.height / 1600f;
			FinalX = Screen.height * _rect.x / 1600f;
			FinalY = Screen.height * _rect.y / 1600f;
		}
		
		// Two-letter codes name the anchor and are accepted in either letter order, except "cc".
		// Right and bottom anchors subtract both the offset and the size from the screen extent.
		if (_type == "lt" || _type == "tl") {
			return new Rect (0f + FinalX, 0f + FinalY, FinalWidth, FinalHeight);
		} else if (_type == "lb" || _type == "bl") {
			return new Rect (0f + FinalX, Screen.height - FinalY - FinalHeight, FinalWidth, FinalHeight);
		} else if (_type == "rt" || _type == "tr") {
			return new Rect (Screen.width - FinalX - FinalWidth, 0f + FinalY, FinalWidth, FinalHeight);
		} else if (_type == "rb" || _type == "br") {
			return new Rect (Screen.width - FinalX - FinalWidth, Screen.height - FinalY
			                 - FinalHeight, FinalWidth, FinalHeight);
		} else if (_type == "cb" || _type == "bc") {
			// Centred axes halve the offset as well as the size. Screen.width / 2 is integer
			// division, so an odd width drops half a pixel.
			return new Rect (Screen.width / 2 - FinalX / 2f - FinalWidth / 2f, Screen.height
			                 - FinalY - FinalHeight, FinalWidth, FinalHeight);
		} else if (_type == "cc") {
			return new Rect (Screen.width / 2 - FinalX / 2f - FinalWidth / 2f, Screen.height
			                 / 2 - FinalY / 2f - FinalHeight / 2f, FinalWidth, FinalHeight);
		} else if (_type == "ct" || _type == "tc") {
			return new Rect (Screen.width / 2 - FinalX / 2f - FinalWidth / 2f, 0f + FinalY, FinalWidth, FinalHeight);
		} else if (_type == "lc" || _type == "cl") {
			return new Rect (0f + FinalX, Screen.height / 2 - FinalY / 2f - FinalHeight / 2f
			                 , FinalWidth, FinalHeight);
		} else if (_type == "rc" || _type == "cr") {
			return new Rect (Screen.width - FinalX - FinalWidth, Screen.height / 2 - FinalY
			                 / 2f - FinalHeight / 2f, FinalWidth, FinalHeight);
		} else if (_type == "free") {
			return new Rect (FinalX, FinalY, FinalWidth, FinalHeight);
		}

		// Any other type string, including null, falls through to this all-zero rect.
		return ABR;
	}
}
