/*
 * Test script that builds a sound widget from six cubes at Start. Each cube is named
 * sound_box_<num>_<part>, which is the name sound_btn_play and sound_btn_pause look up. One
 * stopped AudioSource is wired to a sound_assistant_var flag on the background, to a fwd_bcw_sound
 * seek line and to the play and pause handlers.
 */
using UnityEngine;


public class test_bench_sound : MonoBehaviour
{
    //希望被播放的音源
    public AudioSource a;
    //音源文件
    public AudioClip ac;
    public int num;
    public float X, Y, Z, W, H, z;
    private float BG_L_X;
    string[] str_name = { "bg", "line", "play", "pause", "hand", "progress" };
    /// <summary>
    /// Layout values: f[0] and f[1] offset the centre, and the box is 50 wide and 3 high.
    /// </summary>
    float[] f = {0, 0, 50, 3 };
    public Texture2D[] texTmp = new Texture2D[6];
    GameObject[] obj = new GameObject[6];
    // Use this for initialization
    void Start ()
    {
        num = 0;
        // Fixed test values that overwrite inspector settings. z shifts the widget 98.2 units
        // along z.
        X = 0; Y = 0; Z = 0; W = 800; H = 600; z = 98.2f;
        // Left edge of the box, which is -25 here. The buttons sit 3.75 inside it.
        BG_L_X = X + f[0] - f[2] / 2;
        for (int i = 0; i < 6; i++)
        {
            obj[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
            obj[i].name = "sound_box_" + num.ToString() + "_" + str_name[i];
        }
        obj[0].transform.position = new Vector3(X + f[0], Y + f[1], Z + z);
        // Each later part sits slightly lower in z than the background, in a fixed order.
        obj[1].transform.position = new Vector3(X + f[0], Y + f[1] - 0.25f, Z + z - 0.02f);
        obj[2].transform.position = new Vector3(BG_L_X + 3.75f, Y + f[1], Z + z - 0.03f);
        obj[3].transform.position = new Vector3(BG_L_X + 3.75f, Y + f[1], Z + z - 0.03f);
        // The line is f[2]-15 = 35 wide, so the hand starts at its left end, x = -17.5.
        obj[4].transform.position = new Vector3(X + f[0] - (f[2] - 7.5f - 7.5f) / 2, Y + f[1] - 0.1f, Z + z - 0.04f);
        obj[0].transform.localScale = new Vector3(f[2], f[3], 0.01f);
        obj[1].transform.localScale = new Vector3(f[2] - 7.5f - 7.5f, f[3] / 8.0f, 0.01f);
        obj[2].transform.localScale = new Vector3(3f, 3f, 0.01f);
        obj[3].transform.localScale = new Vector3(3f, 3f, 0.01f);
        obj[4].transform.localScale = new Vector3(1.5f, 1.5f, 0.01f);
        ((MeshRenderer)obj[3].GetComponent(typeof(MeshRenderer))).enabled = false;
        obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[0];
        // A texture scale of (-1,-1) flips each texture on both axes.
        obj[0].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);
        obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[1];
        obj[1].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);
        obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[2];
        obj[2].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);

        obj[3].GetComponent<Renderer>().material.mainTexture = texTmp[3];
        obj[3].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);

        obj[4].GetComponent<Renderer>().material.mainTexture = texTmp[4];
        obj[4].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);
        // play_flag starts false, matching the stopped source. The play and pause handlers update
        // it later.
        obj[0].AddComponent<sound_assistant_var>();
        ((sound_assistant_var)obj[0].GetComponent("sound_assistant_var")).play_flag = false;
        a = obj[0].AddComponent<AudioSource>();
        a.GetComponent<AudioSource>().clip = ac;
        a.volume = 1.0f;
        a.rolloffMode = AudioRolloffMode.Linear;
        a.maxDistance = 10000;
        a.Stop();
        ((BoxCollider)obj[1].GetComponent(typeof(BoxCollider))).center = new Vector3(0, 0.25f, 0);
        ((BoxCollider)obj[1].GetComponent(typeof(BoxCollider))).size = new Vector3(1f, 8f, 1f);
        // The line's collider is 8 local units high, which at the line's y scale of 3/8 covers the
        // full box height of 3. lft and w pass the line's left end and width, -17.5 and 35.
        obj[1].AddComponent<fwd_bcw_sound>();
        fwd_bcw_sound mylinem = (fwd_bcw_sound)obj[1].GetComponent("fwd_bcw_sound");
        mylinem.lft = X + f[0] - (f[2] - 7.5f - 7.5f) / 2;
        mylinem.w = f[2] - 7.5f - 7.5f;
        mylinem.ad = a; 
        mylinem.num = num;
        obj[2].AddComponent<sound_btn_play>();
        sound_btn_play mybtnp = (sound_btn_play)obj[2].GetComponent("sound_btn_play");
        mybtnp.ad = a;
        mybtnp.num = num;
        obj[3].AddComponent<sound_btn_pause>();
        sound_btn_pause mybtnpp = (sound_btn_pause)obj[3].GetComponent("sound_btn_pause");
        mybtnpp.ad = a;
        mybtnpp.num = num;

    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

}
