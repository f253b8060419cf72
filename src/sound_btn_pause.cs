/*
 * Pause button click handler. It pauses the AudioSource and clears play_flag on the
 * sound_assistant_var of the widget's background. It then hides and disables the pause button and
 * shows and enables the play button.
 */
using UnityEngine;

//// 描述：pause按钮的点击事件
//// 把它加到按钮对象上...

public class sound_btn_pause : MonoBehaviour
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
        ad.Pause();
        // Parts are found by name, so num must equal the number used when the objects were named.
        GameObject mybox = GameObject.Find("sound_box_" + num.ToString() + "_bg");
        GameObject mybtn_play = GameObject.Find("sound_box_" + num.ToString() + "_play");
        GameObject mybtn_pause = GameObject.Find("sound_box_" + num.ToString() + "_pause");
        ((sound_assistant_var)mybox.GetComponent("sound_assistant_var")).play_flag = false;
        print("pause");
        ((MeshRenderer)mybtn_pause.GetComponent(typeof(MeshRenderer))).enabled=false;
        ((MeshRenderer)mybtn_play.GetComponent(typeof(MeshRenderer))).enabled = true;
        ((BoxCollider)mybtn_pause.GetComponent(typeof(BoxCollider))).enabled = false;
        ((BoxCollider)mybtn_play.GetComponent(typeof(BoxCollider))).enabled = true;
    }
}
