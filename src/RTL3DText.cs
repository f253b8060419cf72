/*
 * On every GUI pass it reads a text field, reshapes the text for right-to-left display with
 * Western digits and puts the result on the TextMesh.
 */
using UnityEngine;

public class RTL3DText : MonoBehaviour {

    public TextMesh my3DText;
    public string text = "RTL";

    private string renderStr;

    void OnGUI () {
        text = GUI.TextField(new Rect(20, Screen.height - 50, 100, 25), text);
        renderStr = PersianRenderer.RenderStrForTextMesh(text, PersianRenderer.NumberMode.WesternNumbers);
        my3DText.text = renderStr;
    }
}
