/*
 * Restarts a looping intro animation for the object in gm, together with the icon and save button.
 * MovingFinished puts gm back at its stored start position and restores the stored colours of all
 * three objects at full opacity. It then starts iTween moves and fades from the four hashtables.
 * The has_ fields are floats used as switches: a switch is on when its value is near 1, while
 * has_chromakey must be near 0 before gm's own colour is changed.
 */
using UnityEngine;
using System.Collections;

public class MovingFinishedLoopVideo : MonoBehaviour
{
    public GameObject gm;
    public GameObject saveButton;
    public GameObject icon;
    public Hashtable move_in_hash;
    public Hashtable fade_in_hash;
    public Hashtable move_out_hash;
    public Hashtable fade_out_hash;
    //=============================

    public float has_move_in = 0;
    public float has_fade_in = 0;
    public float has_move_out = 0;
    public float has_fade_out = 0;
    public float has_chromakey = 0;
    
    public Vector3 firstTransformLocalPosVector3;
    public Color firstIconColor;
    public Color firstSaveButtonColor;
    public Color firstGmColor;


    void Start()
    {
       

    }

    private void MovingFinished()
    {

        print("abcd MovingFinished Loop Loop");

        // Every loop begins from the stored start position rather than from wherever the last move
        // ended, so firstTransformLocalPosVector3 must hold that position before this runs.
        gm.transform.localPosition = firstTransformLocalPosVector3;
        // Chromakey is off only when has_chromakey lies strictly between -0.5 and 0.5. Any other
        // value leaves gm's material colour untouched, and only the icon and save button are
        // reset.
        if (has_chromakey > -0.5f && has_chromakey < 0.5f)
        {
            gm.GetComponent<Renderer>().material.color = new Color(firstGmColor.r, firstGmColor.g, firstGmColor.b, 1);
        }
        else
        {
        }
        icon.GetComponent<Renderer>().material.color = new Color(firstIconColor.r, firstIconColor.g, firstIconColor.b, 1);
        saveButton.GetComponent<Renderer>().material.color = new Color(firstSaveButtonColor.r, firstSaveButtonColor.g, firstSaveButtonColor.b, 1);
        // With fade-in on, all three objects are first made fully transparent, so the fade-in
        // tween starts from alpha 0 instead of from 1.
        if (has_fade_in > 0.5 && has_fade_in < 1.5)
        {
            if (has_chromakey > -0.5f && has_chromakey < 0.5f)
            {
                gm.GetComponent<Renderer>().material.color = new Color(firstGmColor.r, firstGmColor.g, firstGmColor.b, 0);
            }
            else
            {
            }
            icon.GetComponent<Renderer>().material.color = new Color(firstIconColor.r, firstIconColor.g, firstIconColor.b, 0);
            saveButton.GetComponent<Renderer>().material.color = new Color(firstSaveButtonColor.r, firstSaveButtonColor.g, firstSaveButtonColor.b, 0);
        }

        if (has_move_in > 0.5 && has_move_in < 1.5)
        {
            iTween.MoveTo(gm, move_in_hash);
        }
        if (has_fade_in > 0.5 && has_fade_in < 1.5 && has_chromakey > -0.5f && has_chromakey < 0.5f)
        {
            iTween.FadeTo(gm, fade_in_hash);
        }
        else
        {
        }
        if (has_move_out > 0.5 && has_move_out < 1.5)
        {
            iTween.MoveTo(gm, move_out_hash);
        }
        if (has_fade_out > 0.5 && has_fade_out < 1.5 && has_chromakey > -0.5f && has_chromakey < 0.5f)
        {
            iTween.FadeTo(gm, fade_out_hash);
        }
        else
        {

        }


    }
}
