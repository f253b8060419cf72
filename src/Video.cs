/*
 * Builds one on-screen video from a flat float array plus ease names, textures and a cache key.
 * The constructor cleans and converts the numbers and instantiates the video prefab and a save
 * button. It then places and layers them under a parent, sets shader, playback, looping and
 * transparency, and starts the in and out tweens at once. tween_1, tween_2 and MovingFinished all
 * read their settings from the f list by index. The out tweens report completion by sending
 * MovingFinished to the video object, which carries a MovingFinishedLoopVideo or a
 * MovingFinishedTarget component depending on the flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Video {
    public GameObject MAIN_PARENT;
    Object video_prefab_resource;
    GameObject new_video_prefab;
    GameObject saveButton;
    public int num;
    string md5;
    public float X;
    public float Y;
    public float Z;
    public float W;
    public float H;
    /// <summary>
    /// Render layer, one above the constructor argument; it sets the render queues and the save
    /// button's collider depth.
    /// </summary>
    int z;

    /// <summary>
    /// Copies of the constructor arrays: s needs at least two ease names, texture at least one
    /// entry and f at least 32 values, since indices up to 31 are read.
    /// </summary>
    List<string> s = new List<string>();
    List<Texture2D> texture = new List<Texture2D>();
    List<float> f = new List<float>();

    static Dictionary<string, int> fo;

    public Video(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z,
                    Texture2D[] _texture, float[] _f, string[] _s,
                    GameObject _parent, string _md5)
    {
        num = _num;
        X = _X;
        Y = _Y;
        Z = _Z;
        W = _W;
        H = _H;
        z = _z + 1;
        s.AddRange(_s);
        texture.AddRange(_texture);
        f.AddRange(_f);
        MAIN_PARENT = _parent;
        md5 = _md5;

        // Values between -10000.3 and -10000.2 mark a tag that is missing from the JSON or has a
        // bad value, as the log states. Each such entry, at any index including 23 and 24, is
        // logged and reset to 0 before the conversions below.
        for (int i = 0; i < f.Count; i++)
        {
            if (f[i] < -10000.2f && f[i] > -10000.3f)
            {

                Debug.LogError("Json has not some tags or value of them is not correct, insid video, i: " + i + "f[" + i + "]: " + f[i]);
                if (i == 23 || i == 24)
                {
                    f[i] = 0;
                }
                else
                {
                    f[i] = 0;
                }
            }
        }

        // Flips the sign of the three y values used for placement: the start position (5), the
        // move-in target (7) and the move-out target (9).
        f[5] = f[5] * -1;
        f[7] = f[7] * -1;
        f[9] = f[9] * -1;

        // Converts milliseconds to seconds: 17 and 18 are the in-tween delay and time, and 19 and
        // 20 are the out-tween delay and time.
        f[17] = f[17] / 1000;
        f[18] = f[18] / 1000;
        f[19] = f[19] / 1000;
        f[20] = f[20] / 1000;

        // Both tweens are started together at the end of the constructor, so the out delay is made
        // to count from construction. With 500, 1000 and 2000 ms, f[19] becomes 0.5 + 1.0 + 2.0 =
        // 3.5 s, and the out tween begins two seconds after the in tween ends.
        f[19] = f[19] + f[17] + f[18];

        // As in every flag test here, a value near 1 counts as true; the PersistentScript1 flag is
        // overwritten by each Video constructed, so the last one decides it.
        if (f[21] > 0.5f && f[21] < 1.5f)
        {
            Object.FindObjectOfType<PersistentScript1>().diactive_icon_renderer = true;
        }
        else
        {
            Object.FindObjectOfType<PersistentScript1>().diactive_icon_renderer = false;
        }

        video_prefab_resource = Resources.Load("Prefab/Video_Prefab");
        new_video_prefab = (GameObject)Object.Instantiate(video_prefab_resource, new Vector3(0, 0, 0), Quaternion.identity);
        // The save button is built as a Sprite35 object with a transparent material and a
        // horizontally mirrored texture; its queue of 4099 is replaced later with the video's
        // layer value.
        saveButton = new GameObject("Video_Save_Button" + num + "_saveButton");

        saveButton.AddComponent<Sprite35>().BuildSprite35();
        // Collider depth grows with the layer: z = 3 gives 3 * 0.02 + 0.2 = 0.26.
        saveButton.GetComponent<BoxCollider>().size = new Vector3(1, 1, z * 0.02f + 0.2f);

        var savebuttonSprite = Resources.Load("Images/SaveButtonGalleryVideo") as Texture2D;
        saveButton.GetComponent<Renderer>().material = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));  
        saveButton.GetComponent<Renderer>().material.renderQueue = 4099;
        saveButton.GetComponent<Renderer>().material.mainTexture = savebuttonSprite;
        saveButton.GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, 1);

        // The name must be set before the Icon child is looked up by path further down.
        new_video_prefab.name = "new_video_prefab_" + num;

        // Base tilt about x; the per-video rotations from f[23] and f[10] are applied on top of it
        // later.
        new_video_prefab.transform.Rotate(270, 0, 0);

        new_video_prefab.transform.parent = MAIN_PARENT.transform;
        saveButton.transform.parent = MAIN_PARENT.transform;

        float iconWidthHeight = 7.5f;

        // f[2] is the width and f[3] the height; the video is scaled by a tenth of them, and the
        // button is a square 1/7.5 of the height, so a height of 30 gives 4.
        new_video_prefab.transform.localScale = new Vector3(f[2] * 0.1f, f[3] * 0.1f, f[3] * 0.1f);
        saveButton.transform.localScale = new Vector3(f[3] / iconWidthHeight, f[3] / iconWidthHeight, 1);

        new_video_prefab.transform.localPosition = new Vector3(f[4], f[5], Z);
        // The button's right edge sits at X + f[4] - f[2]/2 and its bottom edge at Y + f[5] -
        // f[3]/2. With X = Y = f[4] = f[5] = 0, width 40 and height 30, the button is 4 wide and
        // centred at (-22, -13).
        saveButton.transform.localPosition = new Vector3(X + f[4] - f[2] / 2 - (f[3] / iconWidthHeight) / 2, Y + f[5] - f[3] / 2 + (f[3] / iconWidthHeight) / 2, Z);

        // Passing num on lets a tap on this button save the matching video.
        saveButton.AddComponent<SaveVideo>().num = num;

        // f[23] tilts about x with its sign inverted and f[10] turns about y, both in local space
        // after the 270-degree base rotation.
        new_video_prefab.transform.Rotate(f[23] * -1, 0, 0);
        new_video_prefab.transform.Rotate(0, f[10], 0);

        // f[24] near 0 means no chroma key and a plain transparent shader. Any other value selects
        // the chroma shader, with the mask colour from 25 to 28 (RGBA), smoothing from 29 and
        // sensitivity from 30.
        if (f[24] > -0.5f && f[24] < 0.5f)
        {
            new_video_prefab.GetComponent<Renderer>().material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        }
        else
        {
            new_video_prefab.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent Chroma");
            new_video_prefab.GetComponent<Renderer>().material.SetColor("_MaskCol", new Color(f[25], f[26], f[27], f[28]));
            new_video_prefab.GetComponent<Renderer>().material.SetFloat("_Smooth", f[29]);
            new_video_prefab.GetComponent<Renderer>().material.SetFloat("_Sensitivity", f[30]);
        }

        // The video and the save button share queue 4000 + 2z and the icon takes the next one, so
        // z = 3 gives 4006 and 4007.
        new_video_prefab.GetComponent<Renderer>().material.renderQueue = 4000 + z * 2;
        // Reparenting keeps the button's world position, and from here it moves with the video
        // during tweens.
        saveButton.transform.parent = new_video_prefab.transform;
        saveButton.GetComponent<Renderer>().material.renderQueue = 4000 + z * 2;

        GameObject icon = GameObject.Find("new_video_prefab_" + num + "/Icon");

        icon.GetComponent<Renderer>().material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        icon.GetComponent<Renderer>().material.renderQueue = 4000 + z * 2 + 1;

        // Repeat wrapping is set only when a keyframe texture was supplied; the behaviour receives
        // texture[0] even when it is null.
        if (texture[0] != null)
        {
            texture[0].wrapMode = TextureWrapMode.Repeat;
        }
        else
        {
        }

        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).KeyframeTexture = texture[0];

        ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_path = Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".mp4";

        Debug.Log("f [21]: " + f[21]);

        // Autoplay (f[21] near 1) sets the behaviour's flag and also adds FENNERENVideoAutoPlay,
        // which retries starting playback.
        if (f[21] > 0.5f && f[21] < 1.5f)
        {
            ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = true;
            new_video_prefab.AddComponent<FENNERENVideoAutoPlay>().new_video_prefab = new_video_prefab;
        }
        else
        {
            ((VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour")).m_autoPlay = false;
        }

        // Looping (f[22] near 1) adds FENNERENVideoLoop to restart the clip at its end and
        // overwrites the shared PersistentScript1 loop flag.
        if (f[22] > 0.5f && f[22] < 1.5f)
        {
            Object.FindObjectOfType<PersistentScript1>().video_loop = true;

            new_video_prefab.AddComponent<FENNERENVideoLoop>().new_video_prefab = new_video_prefab;
        }
        else
        {
            Object.FindObjectOfType<PersistentScript1>().video_loop = false;
        }

        // vgmColor keeps its default value when a chroma key is active; it is read only in the
        // non-chroma branches below.
        Color vgmColor = new Color();
       
        if (f[24] > -0.5f && f[24] < 0.5f)
        {
            vgmColor = new_video_prefab.GetComponent<Renderer>().material.color;
            new_video_prefab.GetComponent<Renderer>().material.color = new Color(vgmColor.r, vgmColor.g, vgmColor.b, 1);
        }
        else
        {
        }


        // The icon and the button are made fully opaque first, and the video too unless it is
        // chroma keyed.
        Color vicon = icon.GetComponent<Renderer>().material.color;
        Color vsaveB = saveButton.GetComponent<Renderer>().material.color;



        icon.GetComponent<Renderer>().material.color = new Color(vicon.r, vicon.g, vicon.b, 1);
        saveButton.GetComponent<Renderer>().material.color = new Color(vsaveB.r, vsaveB.g, vsaveB.b, 1);


        // When the in tween (11) includes a fade-in (15), everything starts at alpha 0 so that
        // tween_1 can fade it in.
        if (f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5)
        {
            if (f[24] > -0.5f && f[24] < 0.5f)
            {
                new_video_prefab.GetComponent<Renderer>().material.color = new Color(vgmColor.r, vgmColor.g, vgmColor.b, 0);
            }
            else
            {
            }

            icon.GetComponent<Renderer>().material.color = new Color(vicon.r, vicon.g, vicon.b, 0);
            saveButton.GetComponent<Renderer>().material.color = new Color(vsaveB.r, vsaveB.g, vsaveB.b, 0);
        }

        // Looping animation needs flag 31 together with both the in (11) and out (12) tweens. The
        // tween settings are packed into hashtables and handed, with the current position and
        // colours, to a MovingFinishedLoopVideo on the video object. These values are captured
        // after the alpha setup, so they hold the possibly transparent starting state.
        if (f[31] > 0.5f && f[31] < 1.5f && f[11] > 0.5f && f[11] < 1.5f && f[12] > 0.5f && f[12] < 1.5f)
        {
            Hashtable h_move_in = iTween.Hash("islocal", true,
                                           "x", f[6],  //x
                                           "y", f[7],   //y
                                           "delay", f[17],
                                           "time", f[18],
                                           "easetype", TranslateEase(s[0])
                                           );

            Hashtable h_fade_in = iTween.Hash("islocal", true,
                                           "alpha", 1,
                                           "delay", f[17],
                                           "time", f[18],
                                           "easetype", TranslateEase(s[0])
                                           );

            Hashtable h_move_out = iTween.Hash("islocal", true,
                                         "x", f[8],  //x
                                         "y", f[9],   //y
                                         "delay", f[19],
                                         "time", f[20],
                                         "easetype", TranslateEase(s[1]),
                                         "oncomplete", "MovingFinished",
                                         "oncompletetarget", new_video_prefab);

            Hashtable h_fade_out = iTween.Hash(  "alpha", 0,
                                         "delay", f[19],
                                         "time", f[20],
                                         "easetype", TranslateEase(s[1]),
                                         "oncomplete", "MovingFinished",
                                         "oncompletetarget", new_video_prefab);



            MovingFinishedLoopVideo ve = new_video_prefab.AddComponent<MovingFinishedLoopVideo>();
            ve.gm = new_video_prefab;
            ve.saveButton = saveButton;
            ve.icon = icon;
            ve.move_in_hash = h_move_in;
            ve.fade_in_hash = h_fade_in;
            ve.move_out_hash = h_move_out;
            ve.fade_out_hash = h_fade_out;
            // The has_ fields receive the raw float flags, not booleans.
            ve.has_move_in = f[13];
            ve.has_fade_in = f[15];
            ve.has_move_out = f[14];
            ve.has_fade_out = f[16];
            ve.has_chromakey = f[24];
            ve.firstTransformLocalPosVector3 = new_video_prefab.transform.localPosition;
            ve.firstIconColor = icon.GetComponent<Renderer>().material.color;
            ve.firstSaveButtonColor = saveButton.GetComponent<Renderer>().material.color;
            ve.firstGmColor = new_video_prefab.GetComponent<Renderer>().material.color;
            Debug.Log("abcd: 0 firstTransform " + new_video_prefab.transform.localPosition.x);
            Debug.Log("abcd: 0 gm " + new_video_prefab.transform.localPosition.x);


        }
        else if (f[12] > 0.5f && f[12] < 1.5f)
        {
            // With an out tween but no looping, completion reaches MovingFinished through this
            // delegate; the loop condition is false on this path, so MovingFinished destroys the
            // video.
            new_video_prefab.AddComponent<MovingFinishedTarget>().movingFinished = MovingFinished;
        }

        // Both tweens start now; the cumulative delay in f[19] places the out tween after the in
        // tween.
        tween_1();
        tween_2();
    }

    /// <summary>
    /// Runs the in tween when f[11] is near 1. If f[13] is set it moves to local (f[6], f[7]), and
    /// if f[15] is set without a chroma key it fades to alpha 1. Both start after f[17] seconds,
    /// last f[18] seconds and use the first ease name.
    /// </summary>
    public void tween_1()
    {

        if (f[11] > 0.5 && f[11] < 1.5)
        {

            if (f[13] > 0.5 && f[13] < 1.5)
            {
                iTween.MoveTo(new_video_prefab, iTween.Hash("islocal", true,
                    "x", f[6],  //x
                    "y", f[7],   //y
                    "delay", f[17],
                    "time", f[18],
                    "easetype", TranslateEase(s[0])
                    ));
            }



            if (f[15] > 0.5 && f[15] < 1.5 && f[24] > -0.5f && f[24] < 0.5f)
            {
                iTween.FadeTo(new_video_prefab, iTween.Hash("islocal", true,
                    "alpha", 1,
                    "delay", f[17],
                    "time", f[18],
                    "easetype", TranslateEase(s[0])
                    ));
            }
            else
            {

            }
        }

    }

    /// <summary>
    /// Runs the out tween when f[12] is near 1: a move to local (f[8], f[9]) and, without a chroma
    /// key, a fade to alpha 0. Both start after f[19] seconds, last f[20] seconds and use the
    /// second ease name. Each sends MovingFinished to the video object when done, so with both
    /// enabled the message is sent twice.
    /// </summary>
    public void tween_2()
    {

        if (f[12] > 0.5 && f[12] < 1.5)
        {

            if (f[14] > 0.5 && f[14] < 1.5)
            {
                iTween.MoveTo(new_video_prefab, iTween.Hash("islocal", true,
                    "x", f[8],  //x
                    "y", f[9],   //y
                    "delay", f[19],
                    "time", f[20],
                    "easetype", TranslateEase(s[1]),
                    "oncomplete", "MovingFinished",
                    "oncompletetarget", new_video_prefab
                    ));
            }


            if (f[16] > 0.5 && f[16] < 1.5 && f[24] > -0.5f && f[24] < 0.5f)
            {
                iTween.FadeTo(new_video_prefab, iTween.Hash(
        "alpha", 0,
        "delay", f[19],
        "time", f[20],
        "easetype", TranslateEase(s[1]),
        "oncomplete", "MovingFinished",
        "oncompletetarget", new_video_prefab
                    ));
            }
            else
            {

            }
        }

    }

    /// <summary>
    /// Restarts both tweens when loop flag 31 and both tween flags are set. Otherwise it destroys
    /// the video object together with the save button and icon parented under it.
    /// </summary>
    void MovingFinished()
    {
        Debug.Log("abcd MovingFinished");

        if (f[31] > 0.5f && f[31] < 1.5f && f[11] > 0.5f && f[11] < 1.5f && f[12] > 0.5f && f[12] < 1.5f)
        {
          
            tween_1();
            tween_2();

        }
        else
        {
            Object.Destroy(new_video_prefab);
        }

    }

    /// <summary>
    /// Maps an iTween ease name to its enum value by exact, case-sensitive match; any unknown,
    /// misspelled or null name falls back to easeInOutQuad.
    /// </summary>
    iTween.EaseType TranslateEase(string str_ease)
    {
        switch (str_ease)
        {
            case "easeInBack":
                return iTween.EaseType.easeInBack;
            case "easeInBounce":
                return iTween.EaseType.easeInBounce;
            case "easeInCirc":
                return iTween.EaseType.easeInCirc;
            case "easeInCubic":
                return iTween.EaseType.easeInCubic;
            case "easeInElastic":
                return iTween.EaseType.easeInElastic;
            case "easeInExpo":
                return iTween.EaseType.easeInExpo;
            case "easeInOutBack":
                return iTween.EaseType.easeInOutBack;
            case "easeInOutBounce":
                return iTween.EaseType.easeInOutBounce;
            case "easeInOutCirc":
                return iTween.EaseType.easeInOutCirc;
            case "easeInOutCubic":
                return iTween.EaseType.easeInOutCubic;
            case "easeInOutElastic":
                return iTween.EaseType.easeInOutElastic;
            case "easeInOutExpo":
                return iTween.EaseType.easeInOutExpo;
            case "easeInOutQuad":
                return iTween.EaseType.easeInOutQuad;
            case "easeInOutQuart":
                return iTween.EaseType.easeInOutQuart;
            case "easeInOutQuint":
                return iTween.EaseType.easeInOutQuint;
            case "easeInOutSine":
                return iTween.EaseType.easeInOutSine;
            case "easeInQuad":
                return iTween.EaseType.easeInQuad;
            case "easeInQuart":
                return iTween.EaseType.easeInQuart;
            case "easeInQuint":
                return iTween.EaseType.easeInQuint;
            case "easeInSine":
                return iTween.EaseType.easeInSine;
            case "easeOutBack":
                return iTween.EaseType.easeOutBack;
            case "easeOutBounce":
                return iTween.EaseType.easeOutBounce;
            case "easeOutCirc":
                return iTween.EaseType.easeOutCirc;
            case "easeOutCubic":
                return iTween.EaseType.easeOutCubic;
            case "easeOutElastic":
                return iTween.EaseType.easeOutElastic;
            case "easeOutExpo":
                return iTween.EaseType.easeOutExpo;
            case "easeOutQuad":
                return iTween.EaseType.easeOutQuad;
            case "easeOutQuart":
                return iTween.EaseType.easeOutQuart;
            case "easeOutQuint":
                return iTween.EaseType.easeOutQuint;
            case "easeOutSine":
                return iTween.EaseType.easeOutSine;
            case "linear":
                return iTween.EaseType.linear;
            case "punch":
                return iTween.EaseType.punch;
            case "spring":
                return iTween.EaseType.spring;
            default:
                return iTween.EaseType.easeInOutQuad;
        }
    }

    /// <summary>
    /// Returns the MD5 of the ASCII bytes of input as 32 uppercase hex characters; non-ASCII
    /// characters are encoded as '?' before hashing.
    /// </summary>
    public string CalculateMD5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        System.Security.Cryptography.MD5 md5 =
          System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Pauses every other active VideoPlaybackBehaviour in PLAYING state and leaves currentVideo
    /// and non-playing ones untouched.
    /// </summary>
    void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
    {
        VideoPlaybackBehaviour[] allVideos = (VideoPlaybackBehaviour[])Object.FindObjectsOfType(typeof(VideoPlaybackBehaviour));

        foreach (VideoPlaybackBehaviour video in allVideos)
        {
            if (video != currentVideo && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
            {
                video.VideoPlayer.Pause();
            }
        }
    }
}
