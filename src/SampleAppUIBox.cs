/*
 * Draws a full-screen box with the main background texture and marks clicks on it as GUI input.
 */
using UnityEngine;

/// <summary>
/// A full-screen box drawn with the main background texture.
/// </summary>
public class SampleAppUIBox : ISampleAppUIElement
{
    #region PUBLIC_MEMBER_FUNCTIONS

    public SampleAppUIBox()
    {
        // The size is captured once, so the box does not follow later screen resizes or rotations.
        m_rect = new Rect(0f, 0f, Screen.width, Screen.height);
        m_box = new GUIStyle();
        m_box.normal.background = Resources.Load("UIStyles/main_background") as Texture2D;
    }

    public override void Draw() {
        GUI.Box(m_rect, string.Empty, m_box);
        // Any press or release while the box is drawn sets InputController.GUIInput, whether or
        // not the pointer is inside the box.
        if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            InputController.GUIInput = true;
        }
    }

    #endregion // PUBLIC_MEMBER_FUNCTIONS


    #region PRIVATE_MEMBER_VARIABLES

    private Rect m_rect;
    private GUIStyle m_box;

    #endregion // PRIVATE_MEMBER_VARIABLES
}
