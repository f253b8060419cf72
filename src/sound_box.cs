/*
 * Builds a sound player widget from a float array f that is read by fixed index. It always creates
 * an AudioSource. Unless f[39] is near zero, it also builds seven visual parts: a rounded
 * background, play_pause and RDiv buttons, a track line, a hand, a progress bar and a touch strip.
 * f[2] and f[3] set width and height, f[37] autoplay, f[38] looping, f[40] the start delay and
 * f[10] the rotation. The AudioSource on the background is shared with play_pause_button_touch on
 * the button and timebar_collider_touch on the strip, which also gets the button component so it
 * can read its play_flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Not a MonoBehaviour: every scene object is created in the constructor, so constructing one
/// instance places a complete widget in the scene.
/// </summary>
public class sound_box
{
    AudioSource ad;
    public int num;
    public float X, Y, Z, W, H;
    /// <summary>
    /// Set to one above the passed layer. It spaces render queues two apart per layer and sets
    /// collider depth.
    /// </summary>
    int z;
    private float BG_L_X;
    /// <summary>
    /// Indexed in step with Render_Queue and obj: index i names obj[i]
    /// sound_box_&lt;num&gt;_&lt;name&gt; and adds Render_Queue[i] to its render queue.
    /// </summary>
    string[] str_name = { "bg", "play_pause", "RDiv", "line", "hand", "progress","touchListener" };
    int[] Render_Queue = { 0, 3, 3, 1, 4, 2, 0 };
   
    GameObject[] obj = new GameObject[7];

    List<string> s = new List<string>();
    /// <summary>
    /// Numeric parameters copied from _f. Every layout and playback setting below is read from here
    /// by fixed index.
    /// </summary>
    List<float> f = new List<float>();
    List<int> iii = new List<int>();

    public  Texture2D play_texture;  
    public  Texture2D pause_texture;
    Texture2D RDiv_texture;

    GameObject sound_box_without_timebar;
    GameObject bgMusic;
    public GameObject middle_parent1, MAIN_PARENT;

    /// <summary>
    /// _f needs at least 41 entries, because indices up to f[40] are read. _parent receives every
    /// created object.
    /// </summary>
    public sound_box(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, AudioClip _ac, float[] _f, string[] _s, int[] _i, GameObject _parent)
    {
        num = _num;
        X = _X;
        Y = _Y;
        Z = _Z;
        W = _W;
        H = _H;
        z = _z + 1;
        s.AddRange(_s);
        f.AddRange(_f);
        iii.AddRange(_i);
        MAIN_PARENT = _parent;
       
        //y相反
        f[5] = -f[5];
        f[7] = -f[7];
        f[9] = -f[9];

        // Scales four entries down by 1000, then makes f[19] the sum of the three scaled values:
        // 500, 1000 and 2000 become 0.5, 1 and 3.5.
        f[17] = f[17] / 1000;
        f[18] = f[18] / 1000;
        f[19] = f[19] / 1000;
        f[20] = f[20] / 1000;
        f[19] = f[19] + f[17] + f[18];
        //middle_parent
        middle_parent1 = new GameObject("middle_parent_sound_box_" + num.ToString());
        middle_parent1.transform.parent = MAIN_PARENT.transform;
        // Placed at the same point as the parts' centre, so the later Rotate turns the whole
        // widget about that centre.
        middle_parent1.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);

        // With f[39] within 0.5 of zero, no visuals are built, only a bare object that carries the
        // AudioSource.
        if (f[39] > -0.5f && f[39] < 0.5f)
        {
            sound_box_without_timebar = new GameObject("sound_box_without_timebar_" + num.ToString());
            sound_box_without_timebar.transform.parent = MAIN_PARENT.transform;
            ad = sound_box_without_timebar.AddComponent<AudioSource>();
            ad.GetComponent<AudioSource>().clip = _ac;
            ad.volume = 1.0f;
            ad.rolloffMode = AudioRolloffMode.Linear;
            ad.maxDistance = 30000;
            // Flags count as set when they lie within 0.5 of 1. The delay passed to Play is
            // clip.frequency * f[40] samples, truncated: a 44100 Hz clip with f[40]=2 gives 88200.
            if (f[37] > 0.5f && f[37] < 1.5f)
            {
                ad.Play((ulong)(ad.GetComponent<AudioSource>().clip.frequency * f[40]));
            }
            else
            {
                ad.Stop();
            }
            if (f[38] > 0.5f && f[38] < 1.5f)
            {
                ad.loop = true;
            }
            else
            {
                ad.loop = false;
            }
        }
        else
        {
            for (int i = 0; i < obj.Length; i++)
            {
                obj[i] = new GameObject("sound_box_" + num.ToString() + "_" + str_name[i]);
                if (i == 0)
                {
                    CreateBgMusic(obj[i]);
                }
                else
                {
                    // Every part but the background is built by Sprite35. The Renderer and
                    // BoxCollider lookups below rely on that setup having provided them.
                    obj[i].AddComponent<Sprite35>().BuildSprite35();
                }
                obj[i].GetComponent<Renderer>().material.shader = Shader.Find("Custom/newTransparentDiffuse");
                // With _z=2, z is 3, so queues run from 4006 for bg up to 4010 for hand.
                // play_pause and RDiv are overridden further down.
                obj[i].GetComponent<Renderer>().material.renderQueue = 4000 + z * 2 + Render_Queue[i];
                // Only the play_pause button, the RDiv button and the touch strip keep colliders,
                // so only they get touches. Their collider depth is 0.06 or 0.02 per layer.
                if (i == 1 || i == 2|| i==6)
                {
                   
                        if (i == 1)
                        {
                            obj[i].GetComponent<BoxCollider>().size = new Vector3(1, 1, z * 0.06f);
                        }
                        else
                        {
                            obj[i].GetComponent<BoxCollider>().size = new Vector3(1, 1, z * 0.02f);
                        }
                    

                }
                else
                {
                    UnityEngine.Object.Destroy(obj[i].GetComponent<BoxCollider>());
                    
                }
                obj[i].transform.parent = MAIN_PARENT.transform;
            }
            obj[0].transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);
            // Buttons are f[3]*1.5744681 wide and f[3] high. play_pause is centred half a button
            // width inside the left edge, and RDiv mirrors it at the right edge.
            obj[1].transform.localPosition = new Vector3(X + f[4] - f[2] / 2f + f[3] * 1.5744681f / 2, Y + f[5], Z);
            obj[2].transform.localPosition = new Vector3(X + f[4] + f[2] / 2f - f[3] * 1.5744681f / 2, Y + f[5], Z);
            obj[3].transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);
            // Hand and progress start one button width plus f[3]/10 to the right of the left edge.
            obj[4].transform.localPosition = new Vector3(X + f[4] - f[2] / 2f + f[3] * 1.5744681f + f[3] / 10f, Y + f[5], Z);
            obj[5].transform.localPosition = new Vector3(X + f[4] - f[2] / 2f + f[3] * 1.5744681f + f[3] / 10f, Y + f[5], Z);
            obj[6].transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);
            obj[1].transform.localScale = new Vector3(f[3] * 1.5744681f, f[3], 1);
            obj[2].transform.localScale = new Vector3(f[3] * 1.5744681f, f[3], 1);
            // Line and strip fill the gap between the buttons: f[2]=200 and f[3]=20 give buttons
            // about 31.5 wide and a strip about 137 wide.
            obj[3].transform.localScale = new Vector3(f[2] - 2f * f[3] * 1.5744681f, 4, 1);
            obj[4].transform.localScale = new Vector3(f[3] / 5f, f[3] / 5f, 1);
            obj[5].transform.localScale = new Vector3(f[3] / 5f, 4, 1);
            obj[6].transform.localScale = new Vector3(f[2] - 2f * f[3] * 1.5744681f, f[3], 1);
            // Reparenting keeps world placement, so hand and progress now live in the strip's
            // local space, where timebar_collider_touch moves them along x between -0.5 and 0.5.
            obj[4].transform.parent = obj[6].transform;
            obj[5].transform.parent = obj[6].transform;

            //load textures
            play_texture = (Texture2D)Resources.Load("Images/play"); 
            pause_texture = (Texture2D)Resources.Load("Images/pause");
            RDiv_texture = (Texture2D)Resources.Load("Images/RDiv");

            obj[0].GetComponent<Renderer>().material.color = new Color(0x2a / 255f, 0x29 / 255f, 0x29 / 255f, 0.8f);
            obj[1].GetComponent<Renderer>().material= new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
            // New materials replace the per-layer setup for both buttons, with fixed queues 4099
            // and 4100.
            obj[1].GetComponent<Renderer>().material.renderQueue = 4000 + 99;
            obj[2].GetComponent<Renderer>().material = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
            obj[2].GetComponent<Renderer>().material.renderQueue = 4000 + 100;
            // The button starts on the pause image when autoplaying and on the play image
            // otherwise, matching sbp.play_flag below.
            if (f[37] > 0.5f && f[37] < 1.5f)
            {
                obj[1].GetComponent<Renderer>().material.mainTexture = pause_texture;
            }
            else
            {
                obj[1].GetComponent<Renderer>().material.mainTexture = play_texture;
            }
            obj[2].GetComponent<Renderer>().material.mainTexture = RDiv_texture;
            obj[3].GetComponent<Renderer>().material.color = new Color(102f / 255f, 102f / 255f, 102f / 255f, 1f);
            obj[4].GetComponent<Renderer>().material.color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f);
            obj[5].GetComponent<Renderer>().material.color = new Color(192f / 255f, 134f / 255f, 84f / 255f, 1f);
            obj[6].GetComponent<Renderer>().material.color = new Color(0f, 0, 0, 0);

            ad = obj[0].AddComponent<AudioSource>();
            ad.GetComponent<AudioSource>().clip = _ac;
            ad.volume = 1.0f;
            ad.rolloffMode = AudioRolloffMode.Linear;
            ad.maxDistance = 30000;
            if (f[37] > 0.5f && f[37] < 1.5f)
            {
                ad.Play((ulong)(ad.GetComponent<AudioSource>().clip.frequency * f[40]));
            }
            else
            {
                ad.Stop();
            }
            if (f[38] > 0.5f && f[38] < 1.5f)
            {
                ad.loop = true;
            }
            else
            {
                ad.loop = false;
            }

            // The button component gets both textures so it can swap images, and its play_flag
            // starts from the same f[37] test.
            play_pause_button_touch sbp = obj[1].AddComponent<play_pause_button_touch>();
            sbp.ad = ad;
            sbp.play_texture = play_texture;
            sbp.pause_texture = pause_texture;
            sbp.play_pause_gameObject = obj[1];
            if (f[37] > 0.5f && f[37] < 1.5f)
            {
                sbp.play_flag = true;
            }
            else
            {
                sbp.play_flag = false;
            }

            timebar_collider_touch tct = obj[6].AddComponent<timebar_collider_touch>();
            tct.ad = ad;
            tct.hand_gameObject = obj[4];
            tct.prgBar = obj[5];
            tct.timebar_collider_gameObject = obj[6];
            tct.PPBT = sbp;

            
            obj[2].AddComponent<RDivTouched>().num = num;
            // On iPhone the RDiv button is hidden and its collider disabled, so it cannot be
            // touched.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                obj[2].GetComponent<MeshRenderer>().enabled = false;
                obj[2].GetComponent<BoxCollider>().enabled = false;
            }

            // Hand and progress are skipped because they already follow the touch strip.
            for (int i = 0; i < obj.Length; i++)
            {
                if (i != 4 && i != 5)
                    obj[i].transform.parent = middle_parent1.transform;
            }
            middle_parent1.transform.Rotate(0, 0, -1 * f[10]);
            // A box less than 1.5 times as wide as it is high keeps only the background and
            // play_pause. For example, 25 by 20 gives 1.25.
            if (f[2] / f[3] < 1.5f)
            {
                UnityEngine.Object.Destroy(obj[2]);
                UnityEngine.Object.Destroy(obj[3]);
                UnityEngine.Object.Destroy(obj[4]);
                UnityEngine.Object.Destroy(obj[5]);
                UnityEngine.Object.Destroy(obj[6]);
            }
        }
    }

    /// <summary>
    /// bgMusic must be assigned before CreatMesh runs, because CreatMesh writes into bgMusic's
    /// MeshFilter.
    /// </summary>
    void CreateBgMusic(GameObject _bgMusic)
    {
        bgMusic = _bgMusic;
        bgMusic.AddComponent<MeshFilter>();
        bgMusic.GetComponent<MeshFilter>().mesh = new Mesh();
        bgMusic.GetComponent<MeshFilter>().mesh.Clear();
        CreatMesh();
        bgMusic.AddComponent<MeshRenderer>();
        bgMusic.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text");
        bgMusic.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Builds a rounded rectangle f[2] wide and f[3] high, centred on the origin, as a triangle fan
    /// around vertex 0.
    /// </summary>
    public void CreatMesh()
    {
        Vector3 cp = new Vector3(0, 0, 0);
        Vector3 rt = new Vector3(2, -1, 0);
        Vector3 lt = new Vector3(-2, -1, 0);
        Vector3 lb = new Vector3(-2, 1, 0);
        Vector3 rb = new Vector3(2, 1, 0);

        Vector3 p = new Vector3(0, 0, 0);

        float w = f[2] / 2; float h = f[3] / 2;
        // Corner radius of 5, clamped to the smaller half-size below: f[2]=200 and f[3]=8 give
        // w=100, h=4 and m=4.
        float m = 5;
        float x, y;
        float a = 30;

        List<Vector3> arr = new List<Vector3>();

        if (w < h)
        {
            if (m > w)
                m = w;
        }
        else
        {
            if (m > h)
                m = h;
        }
        // Vertex 0 is the fan centre. Vertex 1 starts the outline on the right edge, m above the
        // bottom.
        arr.Add(p);
        arr.Add(new Vector3(w, -1 * (h - m), 0));
       
        // The outline runs counterclockwise: top-right arc, top-left arc, bottom-left arc,
        // bottom-right arc. Each quarter is sampled in steps of 1.57/a radians, and the single
        // points between the arcs end the straight edges.
        for (float i = 0; i < 1.57f; i += 1.57f / a)
        {
            x = m * Mathf.Sin(i);
            y = m * Mathf.Cos(i);
            arr.Add(new Vector3(w - m + y, h - m + x, 0));
        }

        arr.Add(new Vector3(w - m, h, 0));

        for (float i = 1.57f; i > 0; i -= 1.57f / a)
        {
            x = m * Mathf.Sin(i);
            y = m * Mathf.Cos(i);
            arr.Add(new Vector3(-1 * (w - m) - y, h - m + x, 0));
        }
        
        arr.Add(new Vector3(-1 * w, h - m, 0));

        for (float i = 0; i < 1.57f; i += 1.57f / a)
        {
            x = m * Mathf.Sin(i);
            y = m * Mathf.Cos(i);
            arr.Add(new Vector3(-1 * (w - m) - y, -1 * (h - m) - x, 0));
        }

        arr.Add(new Vector3(-1 * (w - m), -1 * h, 0));

        for (float i = 1.57f; i > 0; i -= 1.57f / a)
        {
            x = m * Mathf.Sin(i);
            y = m * Mathf.Cos(i);
            arr.Add(new Vector3(w - m + y, -1 * (h - m) - x, 0));
        }

        for(int i=0;i<arr.Count;i++)
        bgMusic.GetComponent<MeshFilter>().mesh.vertices = arr.ToArray();

        List<int> trianglesHelp = new List<int>();
        // Each consecutive outline pair forms a triangle with the centre. The extra triangle after
        // the loop closes the outline back to vertex 1.
        for (int i = 1; i < arr.Count - 1; i++)
        {
            trianglesHelp.Add(i);
            trianglesHelp.Add(0);
            trianglesHelp.Add(i + 1);
        }
        trianglesHelp.Add(arr.Count - 1);
        trianglesHelp.Add(0);
        trianglesHelp.Add(1);

         bgMusic.GetComponent<MeshFilter>().mesh.triangles = trianglesHelp.ToArray();
         bgMusic.GetComponent<MeshFilter>().mesh.RecalculateNormals();
        bgMusic.GetComponent<MeshFilter>().mesh.RecalculateBounds();
        Mesh meshGen = bgMusic.GetComponent<MeshFilter>().mesh;
    }
}
