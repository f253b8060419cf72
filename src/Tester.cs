/*
 * Tests PersianRenderer side by side. A slider picks the number mode, and on every GUI pass the
 * typed logical text is rendered and shown in a second text area.
 */
using UnityEngine;

public class Tester : MonoBehaviour {

    public GUISkin mySkin;
    PersianRenderer.NumberMode numbermode;
    

    private string logicStr = "Type Your Text Here";
    private string renderStr = "";
    private Vector2 LogicScroll;
    private Vector2 renderScroll;

    void OnGUI()
    {
        GUI.skin = mySkin;
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label("Number mode: " + numbermode.ToString(), GUILayout.MaxWidth(100));
        
        // The slider's float is cast to the enum, so the range 0 to 2 covers three modes and
        // fractional positions truncate down.
        numbermode = (PersianRenderer.NumberMode)GUILayout.VerticalSlider((int) numbermode, 0, 2, GUILayout.MaxHeight(50));
        

        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        logicStr = GUILayout.TextArea(logicStr);
        
        
        renderStr = PersianRenderer.RenderStr(logicStr, numbermode);
        

        // The return value is discarded, so edits made in this area do not persist.
        GUILayout.TextArea(renderStr);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
