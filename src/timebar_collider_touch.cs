/*
 * Touch handler on the invisible strip over a sound widget's timebar. A touch released on the
 * strip seeks the AudioSource to the matching fraction of the clip and tweens the hand and
 * progress bar there. While playing and not seeking, Update keeps both in step with playback time.
 * All positions use the strip's local x, with -0.5 as the clip start and 0.5 as its end.
 */
using UnityEngine;

public class timebar_collider_touch : MonoBehaviour {
    public AudioSource ad;
    //很奇怪，这里挂载在大正方形对象上，却要用进度条的手柄和进度条(要拖着左右滑让音乐改变进度，正方形;何况正方形的碰撞器要比进度条长)
    public GameObject hand_gameObject, prgBar;
    public GameObject timebar_collider_gameObject;
    Ray ray;
    RaycastHit hit;//是针对整个场景，所以不能省略ray，hit
    Vector3 local_hit;
    float r;
    /// <summary>
    /// Set from touch start until the seek tween ends or the ray misses. Update stops following
    /// playback while it is set.
    /// </summary>
    bool is_moving;
    public play_pause_button_touch PPBT;

    #region 增加事件
    /// <summary>Subscribe to events</summary>
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    /// <summary>Unsubscribe to events when see is disable</summary> 
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    /// <summary>Unsubscribe to events when destroy</summary> 
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    // <summary>Unsubscribe to events</summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    #endregion
    public void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            is_moving = true;//鼠标点击，但同时滑动，也是可以的
        }
    }

    public void On_TouchDown(Gesture gesture)
    {
    }
    public void On_TouchUp(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 5000))
            {
                // r moves the hit's local x from -0.5..0.5 to 0..1: x=0.1 gives r=0.6, a seek to
                // 60% of the clip.
                local_hit = timebar_collider_gameObject.transform.InverseTransformPoint(hit.point);
                r = local_hit.x - (-0.5f);
                ad.time = ad.clip.length * r;
                //手和轨迹各自运动，为了显示效果，轨迹终点设为手柄位置
                iTween.MoveTo(hand_gameObject, iTween.Hash("islocal", true, "x", local_hit.x, "time", 0.5, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "MovingFinished", "oncompletetarget", this.gameObject));
                // The bar is centred halfway between -0.5 and the hand and scaled to x+0.5, so its
                // left end stays at -0.5.
                iTween.MoveTo(prgBar, iTween.Hash("islocal", true, "x", -0.5f + (local_hit.x + 0.5f) / 2, "time", 0.5, "easetype", iTween.EaseType.easeInOutQuad));
                iTween.ScaleTo(prgBar, iTween.Hash("islocal", true, "x", local_hit.x + 0.5, "time", 0.5, "easetype", iTween.EaseType.easeInOutQuad));
            }
            else
            {
                // A missed ray ends the drag without seeking.
                is_moving = false;
            }
        }

    }

    /// <summary>
    /// Called by iTween when the hand tween ends, through the oncomplete target set on this object.
    /// </summary>
    void MovingFinished()
    {
        is_moving = false;
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(PPBT.play_flag==true && is_moving==false)
        {
            // A playback time of 30 s in a 120 s clip gives 0.25: the hand goes to -0.25, and the
            // bar gets width 0.25 centred at -0.375.
            hand_gameObject.transform.localPosition = new Vector3(ad.time / ad.clip.length - 0.5f, hand_gameObject.transform.localPosition.y, hand_gameObject.transform.localPosition.z);
            prgBar.transform.localScale = new Vector3(ad.time / ad.clip.length, prgBar.transform.localScale.y, prgBar.transform.localScale.z);
            prgBar.transform.localPosition = new Vector3(ad.time / ad.clip.length/2-0.5f, prgBar.transform.localPosition.y, prgBar.transform.localPosition.z);
        }
	}
}
