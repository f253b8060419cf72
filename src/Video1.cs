/*
 * Builds a single fixed video under MAIN_PARENT when the scene starts, using a hard-coded number,
 * position, layer and cached file name instead of JSON data. The prefab and its Icon child get a
 * custom transparent shader with low render queues, so z = 3 gives 6 and 7. The keyframe is
 * texture000, and autoplay ends up false because the second assignment overrides the first. Both
 * objects start fully transparent, and the video is faded to opaque over two seconds.
 */
using UnityEngine;

public class Video1 : MonoBehaviour {
    public GameObject MAIN_PARENT;
    public Texture2D texture000;
    Object video_prefab_resource;
    GameObject new_video_prefab;
    public int num;
    string md5;
    public float X;
    public float Y;
    public float Z;
    public float W;
    public float H;
    int z;


    void Start () {
        num = 2;
        X = 0;
        Y = 0;
        Z = 0;
        z = 3;

        video_prefab_resource = Resources.Load("Prefab/Video_Prefab");
        new_video_prefab = (GameObject)Instantiate(video_prefab_resource, new Vector3(0, 0, 0), Quaternion.identity);

        new_video_prefab.name = "new_video_prefab_" + num;

        new_video_prefab.transform.Rotate(0, 0, 0);

        new_video_prefab.transform.parent = MAIN_PARENT.transform;

        new_video_prefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.056f);

        new_video_prefab.transform.localPosition = new Vector3(0  , 0, 0);

        new_video_prefab.GetComponent<Renderer>().material.shader = Shader.Find("Custom/newTransparentDiffuse");
        new_video_prefab.GetComponent<Renderer>().material.renderQueue = z * 2;

        // The name set above must match this path for the Icon lookup to succeed.
        GameObject icon = GameObject.Find("new_video_prefab_" + num + "/Icon");

        icon.GetComponent<Renderer>().material.shader = Shader.Find("Custom/newTransparentDiffuse");
        icon.GetComponent<Renderer>().material.renderQueue = z * 2 + 1;

        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).KeyframeTexture = texture000;

        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = true;
        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = false;
        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_path = Application.persistentDataPath + "/CacheJasonContent/10a604a233da1d8022aaed4964f6e976.mp4";

        // Colours are set opaque and then transparent, so only the alpha 0 values remain, with the
        // icon keeping its own RGB, before the fade starts.
        Color vgm = new_video_prefab.GetComponent<Renderer>().material.color;
        Color vicon = icon.GetComponent<Renderer>().material.color;
        new_video_prefab.GetComponent<Renderer>().material.color = new Color(vgm.r, vgm.g, vgm.b, 1);
        icon.GetComponent<Renderer>().material.color = new Color(vgm.r, vgm.g, vgm.b, 1);

        new_video_prefab.GetComponent<Renderer>().material.color = new Color(vgm.r, vgm.g, vgm.b, 0);
        icon.GetComponent<Renderer>().material.color = new Color(vicon.r, vicon.g, vicon.b, 0);
        iTween.FadeTo(new_video_prefab, iTween.Hash("islocal", true,
            "alpha", 1,
            "delay", 0,
            "time", 2,
            "easetype", iTween.EaseType.easeInOutCubic
            ));
    }


}
