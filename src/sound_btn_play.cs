/*
 * Play button click handler, the mirror of sound_btn_pause. It plays the AudioSource, sets
 * play_flag, then hides and disables the play button and shows and enables the pause button.
 */
using UnityEngine;

//// 描述：play按钮的点击事件
//// 把它加到按钮对象上...

public class sound_btn_play : MonoBehaviour
{
    //希望被播放的音源
    public AudioSource ad;
    public int num;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnMouseDown()
    {
        ad.Play();
        // Names are built from num as in sound_btn_pause. OnMouseDown needs an enabled collider,
        // so disabling one here stops that button getting clicks.
        GameObject mybox = GameObject.Find("sound_box_" + num.ToString() + "_bg");
        GameObject mybtn_play = GameObject.Find("sound_box_" + num.ToString() + "_play");
        GameObject mybtn_pause = GameObject.Find("sound_box_" + num.ToString() + "_pause");
        
        ((sound_assistant_var)mybox.GetComponent("sound_assistant_var")).play_flag = true;
        print("play");
        print(mybtn_pause);
        ((MeshRenderer)mybtn_pause.GetComponent(typeof(MeshRenderer))).enabled = true;
        ((MeshRenderer)mybtn_play.GetComponent(typeof(MeshRenderer))).enabled = false;
        ((BoxCollider)mybtn_pause.GetComponent(typeof(BoxCollider))).enabled = true;
        ((BoxCollider)mybtn_play.GetComponent(typeof(BoxCollider))).enabled = false;
    }
}
