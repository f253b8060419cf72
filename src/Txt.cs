/*
 * Builds one animated text block in a Unity scene from a packed float list f and string list s.
 * The constructor normalises the parameters, creates a pivot object and a TextMesh object under
 * MAIN_PARENT, then either hands itself to a TextIsInUrl component or calls
 * ContinueCreatTextNormal at once. The ContinueCreat methods pick a font, reshape Persian text
 * through Reverse and ReplaceChar, scale the TextMesh to the box width, and build a
 * rounded-rectangle background with CreatMesh. They then parent everything under middle_parent1,
 * optionally attach a LinkButton, and start the entry and exit tweens; tween_2 ends in
 * MovingFinished, which destroys the text and its background. The methods share all state through
 * fields, so the constructor must run before any ContinueCreat method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain class that derives from nothing, so it cannot receive Unity or iTween messages itself;
/// callbacks reach it through components added to myTextObject.
/// </summary>
public class Txt
{
    /// <summary>
    /// Transform that the pivot is attached to; every local position computed here (X, Y, Z plus
    /// offsets) is relative to it.
    /// </summary>
    public GameObject MAIN_PARENT; 
    /// <summary>
    /// Pivot placed at (X + f[4], Y + f[5], Z) inside MAIN_PARENT. The text and background end up
    /// as its children, so rotating, moving or fading it acts on both together.
    /// </summary>
    public GameObject middle_parent1;

    /// <summary>
    /// Set once in the constructor from the components added to myTextObject; the ContinueCreat
    /// methods write text, font, anchor and scale through it.
    /// </summary>
    private TextMesh textMeshComponent;
    private MeshRenderer meshRendererComponent;
    /// <summary>
    /// Font chosen by selectFont; the ContinueCreat methods read its name and material texture
    /// right after, so the named asset must exist under Resources.
    /// </summary>
    private Font fontResource;
    /// <summary>
    /// Output string for the character currently handled in ReplaceChar; each switch branch sets it
    /// before it is appended to the result.
    /// </summary>
    private String tmp_char;
        
    /// <summary>
    /// Display names that selectFont accepts for the Persian path; a match loads a font from
    /// Font/Persian and sets HAS_PERSIAN_FONT, which turns on text reshaping.
    /// </summary>
    private List<string> PERSIAN_FONT_LIST = new List<string>() { 
        "B Esfehan",
        "B Farnaz",
        "B Homa",
        "B Kamran",
        "B Koodak",
        "B Mehr",
        "B Mitra",
        "B Nazanin",
        "B Roya",
        "B Tabassom",
        "B Traffic",
        "B Yagut",
        "B Yekan",
        "B ZAR",
        "B Mj_Shafigh" };
    /// <summary>
    /// Display names for the English path; a match loads from Font/English and clears
    /// HAS_PERSIAN_FONT, so the text is shown unchanged. Matching is exact and case-sensitive,
    /// including the lower-case last entry.
    /// </summary>
    private List<string> ENGLISH_FONT_LIST = new List<string>() {
        "Arial",
        "Georgia",
        "Myriad Pro",
        "Tahoma",
        "Trebuchet MS"  ,
        "verdana"};

    /// <summary>
    /// When true, the ContinueCreat methods pass the text through Reverse and then ReplaceChar. It
    /// starts true, and a font name found in neither list leaves it unchanged.
    /// </summary>
    private bool HAS_PERSIAN_FONT = true;
    /// <summary>
    /// Object holding the TextMesh; it is also the oncomplete target of the exit tweens and is
    /// destroyed by MovingFinished.
    /// </summary>
    private GameObject myTextObject;
    /// <summary>
    /// Object holding the rounded background mesh, its BoxCollider and any LinkButton; it does not
    /// exist until a ContinueCreat method runs.
    /// </summary>
    private GameObject myBackGroundTextObject;

    /// <summary>
    /// Identifier of this item, used in the object names and passed to LinkButton as instantNumber.
    /// </summary>
    public int num;
    /// <summary>
    /// X, Y and Z place the item inside MAIN_PARENT; the tween targets are built from X and Y as
    /// well.
    /// </summary>
    public float X, Y, Z, W, H;
    /// <summary>
    /// Layer index, one above the value passed in. It sets both render queues and the collider
    /// depth.
    /// </summary>
    private int z;
    /// <summary>
    /// String parameters: s[0] and s[1] are the ease names for the two tweens, s[2] the text, s[3]
    /// the link text, s[4] the font name, and s[5] to s[8] comma-separated point lists for
    /// LinkButton.
    /// </summary>
    public List<string> s;
    private List<Texture2D> texture;
    /// <summary>
    /// Float parameters read by index, with 0.5 &lt; v &lt; 1.5 used as "on". Roughly: f[2], f[3]
    /// box size; f[4]..f[9] offsets and tween targets; f[10] rotation; f[11]..f[16] tween flags;
    /// f[17]..f[20] delays and times; f[23]..f[26] and f[28]..f[31] colours; f[32] corner radius;
    /// f[33]..f[36] paddings; f[38] bold; f[40] URL mode.
    /// </summary>
    public List<float> f;
    private List<int> iii;

    /// <summary>
    /// Raw comma-separated pieces of s[5] and s[6], kept only to size and fill the parsed arrays
    /// below.
    /// </summary>
    private string[] s_x_point_map;
    private string[] s_y_point_map;
    /// <summary>
    /// Parsed x and y point lists; any piece that does not parse as a float is left as 0. The two
    /// lists can differ in length.
    /// </summary>
    private float[] x_point_map;
    private float[] y_point_map;
    /// <summary>
    /// Icon and title pieces from s[7] and s[8], passed to LinkButton without parsing.
    /// </summary>
    private string[] point_icon_map;
    private string[] point_title_map;

    /// <summary>
    /// Six-slot texture array created empty in the constructor and passed as it is to
    /// LinkButton.SetParameter.
    /// </summary>
    Texture2D[] a6_img_link;
    /// <summary>
    /// Scale of MAIN_PARENT saved before it is forced to 1, so it can be put back once the children
    /// are attached.
    /// </summary>
    Vector3 prev_scale;

    /// <summary>
    /// Object that ContinueCreatText reattaches MAIN_PARENT to after detaching it.
    /// </summary>
    GameObject main_gmobj;

    /// <summary>
    /// Needs at least 9 strings in _s and at least 41 floats in _f, or the index reads below throw.
    /// It creates the pivot and the text object, then branches on f[40] between the URL path and
    /// immediate construction.
    /// </summary>
    public Txt(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, Texture2D[] _texture, float[] _f, string[] _s, int[] _i, GameObject _parent,GameObject _main_gmobj)
    {
        num = _num;

        X = _X;
        Y = _Y;
        Z = _Z;
        W = _W;
        H = _H;
        z = _z+1; 

        // The arrays are copied into new lists, so the sign flips, unit scaling and s[3] suffix
        // applied later do not change the caller's arrays.
        s = new List<string>();
        s.AddRange(_s);

        texture = new List<Texture2D>();
        texture.AddRange(_texture);

        // f and iii are filled from the caller's arrays just below.
        f = new List<float>();
        iii = new List<int>();

        f.AddRange(_f);
        iii.AddRange(_i);

        MAIN_PARENT = _parent;

        main_gmobj = _main_gmobj;

        // Splitting on ',' keeps empty pieces, so "1,,2" gives three entries, and the middle one
        // parses to 0.
        s_x_point_map = s[5].Split(',');
        s_y_point_map = s[6].Split(',');

        x_point_map = new float[s_x_point_map.Length];
        y_point_map = new float[s_y_point_map.Length];

        // When float.TryParse fails it writes 0 into the out slot, so a bad piece becomes 0
        // instead of throwing.
        for (int i = 0; i < s_x_point_map.Length; i++)
        {
            float.TryParse(s_x_point_map[i], out x_point_map[i]);
        }
        for (int i = 0; i < s_y_point_map.Length; i++)
        {
            float.TryParse(s_y_point_map[i], out y_point_map[i]);
        }

        // Titles and icons stay as strings; their counts are not checked against the point lists.
        point_icon_map = s[7].Split(',');
        point_title_map = s[8].Split(',');

        a6_img_link = new Texture2D[6];

        // The y offsets f[5], f[7] and f[9] change sign here, once, so every later use adds them
        // to Y directly. For example, f[5] = 30 becomes -30, placing the box 30 units below Y.
        f[5] *= (-1);
        f[7] *= (-1);
        f[9] *= (-1);

        // Delays and durations are divided by 1000 before iTween gets them; for example, 500
        // becomes 0.5.
        f[17] = f[17] / 1000;
        f[18] = f[18] / 1000;
        f[19] = f[19] / 1000;
        f[20] = f[20] / 1000;

        // The exit delay becomes an offset from creation rather than from the end of the entry
        // tween. With f[17] = 0.5, f[18] = 1 and f[19] = 2 (after scaling), f[19] becomes 3.5, so
        // the exit starts 2 s after the entry finishes.
        f[19] = f[19] + f[17] + f[18];

        // The text object is named from num so it can be told apart in the hierarchy.
        myTextObject = new GameObject();
        myTextObject.name = "txt_" + num;


        // The pivot sits at the unpadded box centre; the background is later moved to this same
        // point, so it ends up at the pivot's origin.
        middle_parent1 = new GameObject();
        middle_parent1.transform.parent = MAIN_PARENT.transform;
        middle_parent1.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);

        myTextObject.transform.parent = MAIN_PARENT.transform;
        // The text is shifted by half the padding difference on each axis. With f[33] = 10 and
        // f[34] = 4, x moves by (-10 + 4) / 2 = -3, so a larger f[33] pushes the text towards
        // negative x.
        myTextObject.transform.localPosition = new Vector3(X + f[4] + ((-1) * f[33] + f[34]) / 2, Y + f[5] + ((-1) * f[35] + f[36]) / 2, Z);

        myTextObject.AddComponent<TextMesh>();
        myTextObject.AddComponent<MeshRenderer>();

        textMeshComponent = myTextObject.GetComponent(typeof(TextMesh)) as TextMesh;
        meshRendererComponent = myTextObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;

        // With f[40] about 1, the instance is passed to TextIsInUrl.ReadURL and the build
        // continues from there; otherwise s[2] is used at once as the text.
        if (f[40] > 0.5 && f[40] < 1.5)
        {
            myTextObject.AddComponent<TextIsInUrl>().ReadURL(this);
        }
        else
        {
            ContinueCreatTextNormal(s[2]);
        }
    }

    /// <summary>
    /// Completes the build for text that is available at construction time, without detaching
    /// MAIN_PARENT, so it relies on MAIN_PARENT's current scale being compatible with the local
    /// values set here.
    /// </summary>
    public void ContinueCreatTextNormal(string ss)
    {
        // Must run before the Persian check because selectFont is what sets HAS_PERSIAN_FONT for
        // this font.
        selectFont(s[4]);

        if (HAS_PERSIAN_FONT)
        {
            // The text is reversed first because ReplaceChar walks its input from the end and
            // reverses again at the end. Together the two calls leave the characters in reversed
            // order with digit runs restored.
            ss = Reverse(ss);
            ss = ReplaceChar(ss);
        }

        // The font is assigned together with a new material that uses the font's own texture, so
        // the glyphs render from the right atlas.
        textMeshComponent.text = ss;
        textMeshComponent.font = fontResource;

        // Attaching font material
        Material fontMaterial = new Material(Shader.Find("GUI/3D Text Shader"));
        // A new material is made for each text, so the colour and render queue set below do not
        // affect other texts using the same font.
        fontMaterial.name = "text_material_" + fontResource.name;
        fontMaterial.mainTexture = fontResource.material.mainTexture;
        textMeshComponent.GetComponent<Renderer>().material = fontMaterial;

        // Text queue is 4000 + 2z + 1 and the background's is 4000 + 2z. With _z = 2, z = 3,
        // giving 4007 over 4006, and the next layer starts at 4008, so layers never interleave.
        textMeshComponent.GetComponent<Renderer>().material.renderQueue = (4000 + z * 2 + 1);

        // Colour components come from f[23] to f[26] and are used as Unity colour values in the 0
        // to 1 range.
        myTextObject.GetComponent<Renderer>().material.color = (new Color(f[23], f[24], f[25], f[26]));
        // When the entry tween is on (f[11]) and includes a fade (f[15]), alpha starts at 0 so
        // tween_1 can fade the text up to 1.
        if (f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5)
        {
            myTextObject.GetComponent<Renderer>().material.color = (new Color(f[23], f[24], f[25], 0));
        }

        // Centring the anchor puts the rendered text on myTextObject's position, so the scale
        // below grows it about that point.
        textMeshComponent.anchor = TextAnchor.MiddleCenter;

        // Available width is the box width minus both horizontal paddings, and the scale makes the
        // rendered width equal to it. For example, f[2] = 200 with f[33] = f[34] = 10 gives w =
        // 180; a rendered width of 9 gives scaleRate = 20.
        float w = f[2] - (f[33] + f[34]);
        float scaleRate = w / textMeshComponent.GetComponent<Renderer>().bounds.size.x;

        // Empty or glyphless text has zero width, so the ratio above is not usable and a fixed
        // factor is used instead.
        if (textMeshComponent.GetComponent<Renderer>().bounds.size.x == 0)
        {
            Debug.Log(" !!!!!!!! scaleRate = 0.12345f");
            scaleRate = 0.12345f;
        }
        Debug.Log("textMeshComponent.GetComponent<Renderer>().bounds.size.y   " + textMeshComponent.GetComponent<Renderer>().bounds.size);

        Debug.Log("f[2]: " + f[2]);

        // The same factor goes on x and y to keep the glyph proportions, so a long text can end up
        // shorter than the box height allows, or taller.
        textMeshComponent.GetComponent<Renderer>().transform.localScale = (new Vector3(scaleRate, scaleRate, 1));

        //     باکگراند

        myBackGroundTextObject = new GameObject("Back_Ground_txt_" + num);
        myBackGroundTextObject.AddComponent<MeshFilter>();
        // The collider covers the full box (f[2] by f[3]), padding included, and its depth grows
        // with the layer: z = 3 gives 0.06.
        myBackGroundTextObject.AddComponent<BoxCollider>().size = new Vector3(f[2], f[3], z * 0.02f);
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh = new Mesh();

        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.Clear();

        // CreatMesh writes into the MeshFilter mesh made just above, so the filter and mesh must
        // exist before this call.
        CreatMesh();

        myBackGroundTextObject.AddComponent<MeshRenderer>();


        // The material is loaded from Resources; reading Renderer.material below gives this object
        // its own instance, so the colour changes stay local to this background.
        myBackGroundTextObject.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text"); ;
        // One queue step below the text, so the text draws over its own background.
        myBackGroundTextObject.GetComponent<Renderer>().material.renderQueue =  (4000 + z * 2);

        // Background colour comes from f[28] to f[31]; it gets alpha 0 for a fade-in just as the
        // text does.
        myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], f[31]));
        if (f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5)
        {
            myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], 0));
        }



        // With f[27] about 0 the background is hidden. Only the renderer is disabled, so the
        // collider and any LinkButton on this object still take clicks.
        if (f[27] > -0.5 && f[27] < 0.5)
        {
            myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], 0));
            myBackGroundTextObject.GetComponent<Renderer>().enabled = false;
        }

        // The background is first given the pivot's local position inside MAIN_PARENT; reparenting
        // keeps world position, so it ends up at the pivot's origin.
        myBackGroundTextObject.transform.parent = MAIN_PARENT.transform;
        myBackGroundTextObject.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);

        // Parenting Text to wrapping parent
        myTextObject.transform.parent = middle_parent1.transform;
        // Both objects are reparented only after their positions are set, so the rotation below
        // turns them around the pivot's centre.
        myBackGroundTextObject.transform.parent = middle_parent1.transform;
        // Rotation of f[10] degrees about z, applied clockwise because of the sign change.
        middle_parent1.transform.Rotate(0, 0, (-1) * f[10]);

        // No LinkButton when the link mode f[21] is about 0 and s[3] is empty or a single space;
        // any other combination attaches one to the background.
        if (f[21] > -0.5f && f[21] < 0.5 && (s[3] == string.Empty || s[3] == " "))
        {
        }
        else
        {
            LinkButton l = myBackGroundTextObject.AddComponent<LinkButton>();
            // A blank s[3] that reaches here (link mode on) has the text Nand appended before it
            // is passed on.
            if (s[3] == string.Empty || s[3] == " ")
            {
                s[3] += "Nand";
            }
            // The padding argument is passed as four zeros; f[22] and f[39] go through unchanged
            // along with the parsed point lists.
            l.SetParameter(f[21], s[3], a6_img_link, f[22], myBackGroundTextObject, new float[] { 0, 0, 0, 0 }, f[39], x_point_map, y_point_map, point_title_map, point_icon_map);
            l.instantNumber = num;
            // The value 1 set here marks this button as created by Txt; its meaning is decided by
            // LinkButton.
            l.pctOrTxt = 1;
        }
        // The tweens start only after the text and background are children of the pivot, because
        // both tweens act on middle_parent1.
        tween_1();
        tween_2();
    }

    /// <summary>
    /// Same build as ContinueCreatTextNormal, but MAIN_PARENT is detached and set to scale 1 while
    /// the children are attached. Because assigning transform.parent keeps world transforms,
    /// attaching under a scaled parent would change the children's local scale.
    /// </summary>
    public void ContinueCreatText(string ss)
    {
        prev_scale = MAIN_PARENT.transform.localScale;//MainContent ro bar midarim be jaye Avalie hanuz parenti nadare
        MAIN_PARENT.transform.parent = null;//(MARA AZ PARENTESH JODA MIKONIM VAR MIDARIM BE JAYE AVALIE TA SCALE DORAST BESHE)
        MAIN_PARENT.transform.localScale = new Vector3(1, 1, 1);//DORAS SHODE BE SCALE 1

        // Font selection and reshaping work as in ContinueCreatTextNormal; ss is the text handed
        // to this method instead of s[2].
        selectFont(s[4]);

        if (HAS_PERSIAN_FONT)
        {
            ss = Reverse(ss);
            ss = ReplaceChar(ss);
        }

        // The text has to be set before the bounds are read below, because the scale is computed
        // from the rendered width.
        textMeshComponent.text = ss;
        textMeshComponent.font = fontResource;

        // Attaching font material
        Material fontMaterial = new Material(Shader.Find("GUI/3D Text Shader"));
        fontMaterial.name = "text_material_" + fontResource.name;
        fontMaterial.mainTexture = fontResource.material.mainTexture;
        textMeshComponent.GetComponent<Renderer>().material = fontMaterial;

        // Render queue order matches ContinueCreatTextNormal: the text is one step above its
        // background.
        textMeshComponent.GetComponent<Renderer>().material.renderQueue = (4000 + z *2  + 1);

        myTextObject.GetComponent<Renderer>().material.color = (new Color(f[23], f[24], f[25], f[26]));
        if (f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5)
        {
            myTextObject.GetComponent<Renderer>().material.color = (new Color(f[23], f[24], f[25], 0));
        }

        textMeshComponent.anchor = TextAnchor.MiddleCenter;

        // Width fitting is identical to ContinueCreatTextNormal, including the fixed factor for
        // zero width.
        float w = f[2] - (f[33] + f[34]);
        float scaleRate = w / textMeshComponent.GetComponent<Renderer>().bounds.size.x;

        if (textMeshComponent.GetComponent<Renderer>().bounds.size.x == 0)
        {
            Debug.Log(" !!!!!!!! scaleRate = 0.12345f");
            scaleRate = 0.12345f;
        }
        Debug.Log("textMeshComponent.GetComponent<Renderer>().bounds.size.y   " + textMeshComponent.GetComponent<Renderer>().bounds.size);

        Debug.Log("f[2]: " + f[2]);
        textMeshComponent.GetComponent<Renderer>().transform.localScale = (new Vector3(scaleRate, scaleRate, 1));

        //     باکگراند

        myBackGroundTextObject = new GameObject("Back_Ground_txt_" + num);
        myBackGroundTextObject.AddComponent<MeshFilter>();
        // Collider size and depth follow the same rule as in ContinueCreatTextNormal.
        myBackGroundTextObject.AddComponent<BoxCollider>().size = new Vector3(f[2], f[3], z * 0.02f);
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh = new Mesh();

        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.Clear();

        // Runs while MAIN_PARENT is at scale 1, so the mesh values are in unscaled units.
        CreatMesh();

        myBackGroundTextObject.AddComponent<MeshRenderer>();


        myBackGroundTextObject.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text"); ;
        myBackGroundTextObject.GetComponent<Renderer>().material.renderQueue = (4000 + z * 2);

        myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], f[31]));
        if (f[11] > 0.5 && f[11] < 1.5 && f[15] > 0.5 && f[15] < 1.5)
        {
            myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], 0));
        }



        // Hiding keeps the collider active, as in the other build path.
        if (f[27] > -0.5 && f[27] < 0.5)
        {
            myBackGroundTextObject.GetComponent<Renderer>().material.color = (new Color(f[28], f[29], f[30], 0));
            myBackGroundTextObject.GetComponent<Renderer>().enabled = false;
        }

        // Positioning and reparenting match ContinueCreatTextNormal.
        myBackGroundTextObject.transform.parent = MAIN_PARENT.transform;
        myBackGroundTextObject.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);

        // Parenting Text to wrapping parent
        myTextObject.transform.parent = middle_parent1.transform;
        myBackGroundTextObject.transform.parent = middle_parent1.transform;
        // Rotation is applied before MAIN_PARENT goes back to its parent and scale, so it is
        // measured in the unscaled frame.
        middle_parent1.transform.Rotate(0, 0, (-1) * f[10]);

        // MAIN_PARENT is reattached to main_gmobj here whatever parent it had before detaching,
        // and only then is its saved scale restored.
        MAIN_PARENT.transform.parent = main_gmobj.transform;//DOBARE BE PARENT MIDIM
        MAIN_PARENT.transform.localScale = prev_scale;//SCALE ESLISH MIDIM
        // Link handling runs after MAIN_PARENT is restored, with the same rules as in
        // ContinueCreatTextNormal.
        if (f[21] > -0.5f && f[21] < 0.5 && (s[3] == string.Empty || s[3] == " "))
        {
        }
        else
        {
            LinkButton l = myBackGroundTextObject.AddComponent<LinkButton>();
            if (s[3] == string.Empty || s[3] == " ")
            {
                s[3] += "Nand";
            }
            l.SetParameter(f[21], s[3], a6_img_link, f[22], myBackGroundTextObject, new float[] { 0, 0, 0, 0 }, f[39], x_point_map, y_point_map, point_title_map, point_icon_map);
            l.instantNumber = num;
            l.pctOrTxt = 1;
        }
        tween_1();
        tween_2();
    }

    /// <summary>
    /// Fallback when text cannot be obtained: it attaches only the text object to the pivot and
    /// applies the rotation. No background, link or tweens are created, so MovingFinished is never
    /// scheduled for this path.
    /// </summary>
    public void SetParentAndOthersOnError()
    {
        // MAIN_PARENT keeps its parent here; only its scale is forced to 1 during the reparent and
        // then restored.
        prev_scale = MAIN_PARENT.transform.localScale;
        MAIN_PARENT.transform.localScale = new Vector3(1, 1, 1);//DORAS SHODE BE SCALE 1

        // Parenting Text to wrapping parent (the text's background is made only when the text arrives)
        myTextObject.transform.parent = middle_parent1.transform;
        // Same rotation as the full build, so the text keeps its orientation.
        middle_parent1.transform.Rotate(0, 0, (-1) * f[10]);

        // The saved scale goes back after the text is attached, leaving the text's local scale as
        // it was.
        MAIN_PARENT.transform.localScale = prev_scale;//SCALE ESLISH MIDIM
    }

    /// <summary>
    /// Entry tween on the pivot, gated by f[11], with an optional move (f[13]) and an optional fade
    /// in (f[15]); both share delay f[17], time f[18] and ease s[0].
    /// </summary>
    public void tween_1()
    {
        if (f[11] > 0.5 && f[11] < 1.5)//dar sorati ke animation  dashte bashim
        {
            if (f[13] > 0.5 && f[13] < 1.5)//dar sorati ke animation morcat dashte bashim
            {
                // The move target includes the same padding offset that the text received, so the
                // offsets f[6] and f[7] are measured like the text's start position; islocal makes
                // the target relative to MAIN_PARENT.
                iTween.MoveTo(middle_parent1, iTween.Hash("islocal", true, "x", X + f[6] + ((-1) * f[33] + f[34]) / 2, "y", Y + f[7] + ((-1) * f[35] + f[36]) / 2, "delay", f[17], "time", f[18], "easetype", TranslateEase(s[0])));
            }
            if (f[15] > 0.5 && f[15] < 1.5)//dar sorati ke animation fade dashte bashim
            {
                    // Fades to alpha 1, which only shows a change because the ContinueCreat
                    // methods set alpha 0 when f[11] and f[15] are both on. It targets the pivot,
                    // whose children are the text and background.
                    iTween.FadeTo(middle_parent1, iTween.Hash("alpha", 1, "delay", f[17], "time", f[18], "easetype", TranslateEase(s[0])));
            }
        }
    }

    /// <summary>
    /// Exit tween on the pivot, gated by f[12], with an optional move (f[14]) and an optional fade
    /// out (f[16]), using the absolute delay f[19] worked out in the constructor.
    /// </summary>
    public void tween_2()
    {
        if (f[12] > 0.5 && f[12] < 1.5)//dar sorati ke animation  dashte bashim
        {
            // Txt is not a component, so the completion message is sent to myTextObject; the
            // MovingFinishedTarget component added there holds this method as its movingFinished
            // delegate.
            myTextObject.AddComponent<MovingFinishedTarget>().movingFinished = MovingFinished;
            if (f[14] > 0.5 && f[14] < 1.5)//dar sorati ke animation morcat dashte bashim
            {
                // The exit move target is built like the entry target, but from f[8] and f[9].
                iTween.MoveTo(middle_parent1, iTween.Hash("islocal", true, "x", X + f[8] + ((-1) * f[33] + f[34]) / 2, "y", Y + f[9] + ((-1) * f[35] + f[36]) / 2, "delay", f[19], "time", f[20], "easetype", TranslateEase(s[1]), "oncomplete", "MovingFinished", "oncompletetarget", this.myTextObject));
            }
            if (f[16] > 0.5 && f[16] < 1.5)//dar sorati ke animation fade dashte bashim
            {
                // Fading to 0 with the same completion target means the objects are destroyed once
                // a fade-only exit ends.
                iTween.FadeTo(middle_parent1, iTween.Hash("alpha", 0, "delay", f[19], "time", f[20], "easetype", TranslateEase(s[1]), "oncomplete", "MovingFinished", "oncompletetarget", this.myTextObject));
            }
        }
    }

    /// <summary>
    /// Ends the item by destroying the text and background; the pivot middle_parent1 is left in
    /// MAIN_PARENT.
    /// </summary>
    public void MovingFinished()
    {
        Debug.Log("MovingFinished");
        // After this, myTextObject and myBackGroundTextObject refer to destroyed objects, so the
        // ContinueCreat methods and tweens must not run again on this instance.
        GameObject.Destroy(myTextObject);
        GameObject.Destroy(myBackGroundTextObject);
    }

    /// <summary>
    /// Maps an ease name to iTween's enum by exact, case-sensitive match; an unknown, empty or null
    /// name falls to the default case.
    /// </summary>
    private iTween.EaseType TranslateEase(String str_ease)
    {
        switch (str_ease)
        {
            case "easeInBack": return iTween.EaseType.easeInBack;
            case "easeInBounce": return iTween.EaseType.easeInBounce;
            case "easeInCirc": return iTween.EaseType.easeInCirc;
            case "easeInCubic": return iTween.EaseType.easeInCubic;
            case "easeInElastic": return iTween.EaseType.easeInElastic;
            case "easeInExpo": return iTween.EaseType.easeInExpo;
            case "easeInOutBack": return iTween.EaseType.easeInOutBack;
            case "easeInOutBounce": return iTween.EaseType.easeInOutBounce;
            case "easeInOutCirc": return iTween.EaseType.easeInOutCirc;
            case "easeInOutCubic": return iTween.EaseType.easeInOutCubic;
            case "easeInOutElastic": return iTween.EaseType.easeInOutElastic;
            case "easeInOutExpo": return iTween.EaseType.easeInOutExpo;
            case "easeInOutQuad": return iTween.EaseType.easeInOutQuad;
            case "easeInOutQuart": return iTween.EaseType.easeInOutQuart;
            case "easeInOutQuint": return iTween.EaseType.easeInOutQuint;
            case "easeInOutSine": return iTween.EaseType.easeInOutSine;
            case "easeInQuad": return iTween.EaseType.easeInQuad;
            case "easeInQuart": return iTween.EaseType.easeInQuart;
            case "easeInQuint": return iTween.EaseType.easeInQuint;
            case "easeInSine": return iTween.EaseType.easeInSine;
            case "easeOutBack": return iTween.EaseType.easeOutBack;
            case "easeOutBounce": return iTween.EaseType.easeOutBounce;
            case "easeOutCirc": return iTween.EaseType.easeOutCirc;
            case "easeOutCubic": return iTween.EaseType.easeOutCubic;
            case "easeOutElastic": return iTween.EaseType.easeOutElastic;
            case "easeOutExpo": return iTween.EaseType.easeOutExpo;
            case "easeOutQuad": return iTween.EaseType.easeOutQuad;
            case "easeOutQuart": return iTween.EaseType.easeOutQuart;
            case "easeOutQuint": return iTween.EaseType.easeOutQuint;
            case "easeOutSine": return iTween.EaseType.easeOutSine;
            case "linear": return iTween.EaseType.linear;
            case "punch": return iTween.EaseType.punch;
            case "spring": return iTween.EaseType.spring;
            // The fallback is easeInOutQuad, so a misspelled name still animates.
            default:
                {
                    return iTween.EaseType.easeInOutQuad;
                }
        }
    }

    /// <summary>
    /// Builds the background as a rounded rectangle centred on the origin, f[2] wide and f[3] high
    /// with corner radius f[32], as a triangle fan from the centre. Its vertices go
    /// counter-clockwise from the lower right corner's upper end.
    /// </summary>
    public void CreatMesh()
    {
        // Vertex 0 is the centre that every fan triangle shares.
        Vector3 p6 = new Vector3(0, 0, 0);

        float w, h;
        // w and h are half the box size, because the outline is laid out symmetrically around the
        // origin.
        w = f[2] / 2;
        h = f[3] / 2;
        // f[32] is the requested radius; it is clamped below so the corners cannot overlap.
        float R = f[32];

        float x, y;
        float d = 30.0f;

        List<Vector3> newVertices = new List<Vector3>();

        // The radius is capped at the smaller half-size. For example, f[2] = 200 and f[3] = 100
        // give w = 100 and h = 50; f[32] = 80 is cut to 50, which gives fully rounded short ends.
        if (w < h)
        {
            if (R > w)
            {
                R = w;
            }
        }
        else
        {
            if (R > h)
            {
                R = h;
            }
        }

        // The first edge vertex sits on the right side where the lower right arc ends, at (w, -(h
        // - R)).
        newVertices.Add(p6);
        // This point also closes the outline, since the last triangle links back to vertex 1.
        newVertices.Add(new Vector3(w, -1 * ((h) - R), 0));

        // Upper right arc from angle 0 towards about pi/2 in steps of 1.57/30, from (w, h - R)
        // round to just short of the top edge.
        for (float e = 0 ; e < 1.57; e += (1.57f/d))
        {
            x = Mathf.Sin(e) * R;
            y = Mathf.Cos(e) * R;
            newVertices.Add(new Vector3((w) - R + y, (h) - R + x, 0));
        }
        // The exact end of the upper right arc, (w - R, h), is added because the loop stops just
        // short of pi/2.
        newVertices.Add(new Vector3((w) - R, (h), 0));

        // Upper left arc runs with the angle decreasing, so the points go from the top edge at
        // (-(w - R), h) down towards the left edge.
        for (float e = 1.57f; e > 0; e -= (1.57f / d))
        {
            x = Mathf.Sin(e) * R;
            y = Mathf.Cos(e) * R;
            newVertices.Add(new Vector3(-1 * ((w) - R) - y, (h) - R + x, 0));
        }
        // The left end of the upper left arc is added explicitly, since the loop stops just above
        // 0.
        newVertices.Add(new Vector3(-1 * (w), (h) - R, 0));

        // Lower left arc with the angle increasing, from (-w, -(h - R)) towards the bottom edge.
        for (float e = 0; e < 1.57; e += (1.57f / d))
        {
            x = Mathf.Sin(e) * R;
            y = Mathf.Cos(e) * R;
            newVertices.Add(new Vector3(-1 * ((w) - R) - y, -1 * ((h) - R) - x, 0));
        }
        // The bottom end of the lower left arc, (-(w - R), -h), closes the gap the loop leaves.
        newVertices.Add(new Vector3(-1 * ((w) - R), -1 * (h), 0));

        // Lower right arc with the angle decreasing, from (w - R, -h) towards the right edge. The
        // fan's closing triangle fills the last step back to vertex 1.
        for (float e = 1.57f; e > 0; e -= (1.57f / d))
        {
            x = Mathf.Sin(e) * R;
            y = Mathf.Cos(e) * R;
            newVertices.Add(new Vector3((w) - R + y, -1 * ((h) - R) - x, 0));
        }

        // The vertex array goes into the mesh before the triangles, because Unity rejects triangle
        // indices beyond the current vertex count.
        for (int i = 0; i < newVertices.Count; i++)
        {
            myBackGroundTextObject.GetComponent<MeshFilter>().mesh.vertices = newVertices.ToArray();
        }

        // Triangles reference vertex 0 as the shared centre.
        List<int> newTriangles = new List<int>();

        // Each consecutive pair of outline vertices forms a triangle (i, 0, i + 1) with the
        // centre, wound clockwise as seen from negative z, the side Unity treats as the front.
        for (int i = 1; i < newVertices.Count - 1; i++)
        {
            newTriangles.Add(i);
            newTriangles.Add(0);
            newTriangles.Add(i + 1);
        }
        // The closing triangle joins the last outline vertex back to vertex 1, so the fan covers
        // the full outline.
        newTriangles.Add(newVertices.Count - 1);
        newTriangles.Add(0);
        newTriangles.Add(1);

        // Assigning triangles replaces any earlier index list on this mesh.
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.triangles = newTriangles.ToArray();

        // Normals and bounds are recalculated from the new geometry so lighting and culling match
        // it.
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateNormals();
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();
    }

    /// <summary>
    /// Expects text already passed through Reverse. It walks that input from the end, which is the
    /// original reading order, and replaces each character with a string chosen from the character,
    /// the previous character's group (pos) and whether the next character ends a word (pos2). It
    /// then reverses the result and puts digit runs back into left-to-right order.
    /// </summary>
    public string ReplaceChar(String text)
    {
        // Empty input skips the loop, and the method returns an empty string.
        char[] cc = text.ToCharArray();
        string result = string.Empty;

        // pos carries state from the character handled just before in reading order. Cases that
        // write pos = 1 make the next character use its pos == 1 branch; cases that write pos = 0
        // reset it. The default case leaves pos unchanged.
        int pos = 0;// 0 is baseHMV, 1 is basHMV, 2 is HMV
        // Because the input is reversed, going down from the last index visits characters in their
        // original order, so cc[loop - 1] is the next character of the original text.
        for (int loop = cc.Length - 1; loop > -1; loop--)
        {
            // pos2 is 0 when no character follows, or when the next one is a space, an ASCII digit
            // or one of the listed punctuation marks; otherwise it is 1. The letter cases use it
            // together with pos to pick their output.
            int pos2;// 0 is HM_Back_HM_2 ,1 isn't

            //بررسی پسین داشتن حرف فعلی
            if (loop - 1 < 0 || cc[loop - 1] == ' '
                || cc[loop - 1] == '0' || cc[loop - 1] == '1' || cc[loop - 1] == '2' || cc[loop - 1] == '3' || cc[loop - 1] == '4' || cc[loop - 1] == '5' || cc[loop - 1] == '6' || cc[loop - 1] == '7' || cc[loop - 1] == '8' || cc[loop - 1] == '9'
                || cc[loop - 1] == '؛' || cc[loop - 1] == '،' || cc[loop - 1] == '_' || cc[loop - 1] == '؟'
                || cc[loop - 1] == '.' || cc[loop - 1] == '/' || cc[loop - 1] == '-' || cc[loop - 1] == '=' || cc[loop - 1] == '!' || cc[loop - 1] == '(' || cc[loop - 1] == ')' || cc[loop - 1] == '*' || cc[loop - 1] == '+'
                || cc[loop - 1] == '%' || cc[loop - 1] == '<' || cc[loop - 1] == '>' || cc[loop - 1] == '^' || cc[loop - 1] == '&')
            {
                pos2 = 0;
            }
            else
            {
                pos2 = 1;
            }

            // Each case sets tmp_char from its own table and updates pos for the next character;
            // the tables are used as given.
            switch (cc[loop])
            {

                    #region loop == 0
                    #region اعداد
                // Digits pass through unchanged and reset pos, so a letter right after a digit is
                // treated like one after a space.
                case '0':
                    {
                        tmp_char = "0";
                        pos = 0;
                    }; break;
                case '1':
                    {
                        tmp_char = "1";
                        pos = 0;
                    }; break;
                case '2':
                    {
                        tmp_char = "2";
                        pos = 0;
                    }; break;
                case '3':
                    {
                        tmp_char = "3";
                        pos = 0;
                    }; break;
                case '4':
                    {
                        tmp_char = "4";
                        pos = 0;
                    }; break;
                case '5':
                    {
                        tmp_char = "5";
                        pos = 0;
                    }; break;
                case '6':
                    {
                        tmp_char = "6";
                        pos = 0;
                    }; break;
                case '7':
                    {
                        tmp_char = "7";
                        pos = 0;
                    }; break;
                case '8':
                    {
                        tmp_char = "8";
                        pos = 0;
                    }; break;
                case '9':
                    {
                        tmp_char = "9";
                        pos = 0;
                    }; break;
                #endregion اعداد
                #region سمیکولن و کاما
                // The two Persian punctuation marks are replaced by ASCII characters and reset
                // pos.
                case '؛':
                    {
                        tmp_char = ";";
                        pos = 0;
                    }; break;
                case '،':
                    {
                        tmp_char = ",";
                        pos = 0;
                    }; break;
                #endregion سمیکولن و کاما
                #region علامت سوال
                // The underscore and the Persian question mark are replaced by other ASCII
                // characters and reset pos.
                case '_':
                    {
                        tmp_char = "@";
                        pos = 0;
                    }; break;
                case '؟':
                    {
                        tmp_char = "?";
                        pos = 0;
                    }; break;
                #endregion علامت سوال
                #region علاعم ریاضی
                case '.':
                    {
                        tmp_char = ".";
                        pos = 0;
                    }; break;
                case '/':
                    {
                        tmp_char = "/";
                        pos = 0;
                    }; break;
                case '-':
                    {
                        tmp_char = "-";
                        pos = 0;
                    }; break;
                case '=':
                    {
                        tmp_char = "=";
                        pos = 0;
                    }; break;
                case '!':
                    {
                        tmp_char = "!";
                        pos = 0;
                    }; break;
                // Parentheses are swapped because the whole string is reversed later, so each
                // bracket still faces its partner after reversal.
                case '(':
                    {
                        tmp_char = ")";
                        pos = 0;
                    }; break;
                case ')':
                    {
                        tmp_char = "(";
                        pos = 0;
                    }; break;
                case '*':
                    {
                        tmp_char = "*";
                        pos = 0;
                    }; break;
                case '+':
                    {
                        tmp_char = "+";
                        pos = 0;
                    }; break;
                case '%':
                    {
                        tmp_char = "%";
                        pos = 0;
                    }; break;
                case '<':
                    {
                        tmp_char = "<";
                        pos = 0;
                    }; break;
                case '>':
                    {
                        tmp_char = ">";
                        pos = 0;
                    }; break;
                // These two symbols are replaced by other ASCII characters, as the table states,
                // and reset pos.
                case '^':
                    {
                        tmp_char = ":";
                        pos = 0;
                    }; break;
                case '&':
                    {
                        tmp_char = "\"";
                        pos = 0;
                    }; break;
                #endregion علاعم ریاضی
                #region نیم فاصله
                #region ئ
                // This letter and those handled like it below choose among four outputs by pos and
                // pos2, then set pos to 1 so the next character takes its pos == 1 branch.
                case 'ئ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "E";
                        if (pos == 0 && pos2 == 1) tmp_char = "G";
                        if (pos == 1 && pos2 == 0) tmp_char = "E";
                        if (pos == 1 && pos2 == 1) tmp_char = "F";
                        if (pos == 2 && pos2 == 0) tmp_char = "E";
                        if (pos == 2 && pos2 == 1) tmp_char = "G";
                        pos = 1;
                    }; break;
                #endregion ئ
                #region ء
                // Single output whatever the neighbours, and pos is reset.
                case 'ء':
                    {
                        tmp_char = "E";
                        pos = 0;
                    }; break;
                #endregion ء
                #region آ
                // This letter and the others that end with pos = 0 choose their output by pos
                // alone and ignore pos2; the character after them starts again as if after a
                // space.
                case 'آ':
                    {
                        if (pos == 0) tmp_char = "A";
                        if (pos == 1) tmp_char = "B";
                        if (pos == 2) tmp_char = "A";
                        pos = 0;
                    }; break;
                #endregion آ
                #region ا
                // Same two-way choice by pos, followed by a reset.
                case 'ا':
                    {
                        if (pos == 0) tmp_char = "H";
                        if (pos == 1) tmp_char = "I";
                        if (pos == 2) tmp_char = "H";
                        pos = 0;
                    }; break;
                #endregion ا
                #region ب
                case 'ب':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "J";
                        if (pos == 0 && pos2 == 1) tmp_char = "M";
                        if (pos == 1 && pos2 == 0) tmp_char = "K";
                        if (pos == 1 && pos2 == 1) tmp_char = "L";
                        if (pos == 2 && pos2 == 0) tmp_char = "J";
                        if (pos == 2 && pos2 == 1) tmp_char = "M";
                        pos = 1;
                    }; break;
                #endregion ب
                #region پ
                case 'پ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "N";
                        if (pos == 0 && pos2 == 1) tmp_char = "Q";
                        if (pos == 1 && pos2 == 0) tmp_char = "O";
                        if (pos == 1 && pos2 == 1) tmp_char = "P";
                        if (pos == 2 && pos2 == 0) tmp_char = "N";
                        if (pos == 2 && pos2 == 1) tmp_char = "Q";
                        pos = 1;
                    }; break;
                #endregion پ
                #region ت
                case 'ت':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "R";
                        if (pos == 0 && pos2 == 1) tmp_char = "U";
                        if (pos == 1 && pos2 == 0) tmp_char = "S";
                        if (pos == 1 && pos2 == 1) tmp_char = "T";
                        if (pos == 2 && pos2 == 0) tmp_char = "R";
                        if (pos == 2 && pos2 == 1) tmp_char = "U";
                        pos = 1;
                    }; break;
                #endregion ت
                #region ث
                case 'ث':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "V";
                        if (pos == 0 && pos2 == 1) tmp_char = "Y";
                        if (pos == 1 && pos2 == 0) tmp_char = "W";
                        if (pos == 1 && pos2 == 1) tmp_char = "X";
                        if (pos == 2 && pos2 == 0) tmp_char = "V";
                        if (pos == 2 && pos2 == 1) tmp_char = "Y";
                        pos = 1;
                    }; break;
                #endregion ث
                #region ج
                case 'ج':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "Z";
                        if (pos == 0 && pos2 == 1) tmp_char = "]";
                        if (pos == 1 && pos2 == 0) tmp_char = "[";
                        if (pos == 1 && pos2 == 1) tmp_char = "\\";
                        if (pos == 2 && pos2 == 0) tmp_char = "Z";
                        if (pos == 2 && pos2 == 1) tmp_char = "]";
                        pos = 1;
                    }; break;
                #endregion ج
                #region چ
                case 'چ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "^";
                        if (pos == 0 && pos2 == 1) tmp_char = "a";
                        if (pos == 1 && pos2 == 0) tmp_char = "_";
                        if (pos == 1 && pos2 == 1) tmp_char = "`";
                        if (pos == 2 && pos2 == 0) tmp_char = "^";
                        if (pos == 2 && pos2 == 1) tmp_char = "a";
                        pos = 1;
                    }; break;
                #endregion چ
                #region ح
                case 'ح':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "b";
                        if (pos == 0 && pos2 == 1) tmp_char = "e";
                        if (pos == 1 && pos2 == 0) tmp_char = "c";
                        if (pos == 1 && pos2 == 1) tmp_char = "d";
                        if (pos == 2 && pos2 == 0) tmp_char = "b";
                        if (pos == 2 && pos2 == 1) tmp_char = "e";
                        pos = 1;
                    }; break;
                #endregion ح
                #region خ
                case 'خ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "f";
                        if (pos == 0 && pos2 == 1) tmp_char = "i";
                        if (pos == 1 && pos2 == 0) tmp_char = "g";
                        if (pos == 1 && pos2 == 1) tmp_char = "h";
                        if (pos == 2 && pos2 == 0) tmp_char = "f";
                        if (pos == 2 && pos2 == 1) tmp_char = "i";
                        pos = 1;
                    }; break;
                #endregion خ
                #region د
                // The letters from here up to the one after ژ follow the same pos-only pattern
                // with a reset.
                case 'د':
                    {
                        if (pos == 0) tmp_char = "j";
                        if (pos == 1) tmp_char = "k";
                        if (pos == 2) tmp_char = "j";
                        pos = 0;
                    }; break;
                #endregion د
                #region ذ
                case 'ذ':
                    {
                        if (pos == 0) tmp_char = "l";
                        if (pos == 1) tmp_char = "m";
                        if (pos == 2) tmp_char = "l";
                        pos = 0;
                    }; break;
                #endregion ذ
                #region ر
                case 'ر':
                    {
                        if (pos == 0) tmp_char = "n";
                        if (pos == 1) tmp_char = "o";
                        if (pos == 2) tmp_char = "n";
                        pos = 0;
                    }; break;
                #endregion ر
                #region ز
                case 'ز':
                    {
                        if (pos == 0) tmp_char = "p";
                        if (pos == 1) tmp_char = "q";
                        if (pos == 2) tmp_char = "p";
                        pos = 0;
                    }; break;
                #endregion ز
                #region ژ
                case 'ژ':
                    {
                        if (pos == 0) tmp_char = "r";
                        if (pos == 1) tmp_char = "s";
                        if (pos == 2) tmp_char = "r";
                        pos = 0;
                    }; break;
                #endregion ژ
                #region س
                case 'س':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "t";
                        if (pos == 0 && pos2 == 1) tmp_char = "w";
                        if (pos == 1 && pos2 == 0) tmp_char = "u";
                        if (pos == 1 && pos2 == 1) tmp_char = "v";
                        if (pos == 2 && pos2 == 0) tmp_char = "t";
                        if (pos == 2 && pos2 == 1) tmp_char = "w";
                        pos = 1;
                    }; break;
                #endregion س
                #region ش
                case 'ش':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "x";
                        if (pos == 0 && pos2 == 1) tmp_char = "{";
                        if (pos == 1 && pos2 == 0) tmp_char = "y";
                        if (pos == 1 && pos2 == 1) tmp_char = "z";
                        if (pos == 2 && pos2 == 0) tmp_char = "x";
                        if (pos == 2 && pos2 == 1) tmp_char = "{";
                        pos = 1;
                    }; break;
                #endregion ش
                #region ص
                case 'ص':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "|";
                        if (pos == 0 && pos2 == 1) tmp_char = "‚";
                        if (pos == 1 && pos2 == 0) tmp_char = "}";
                        if (pos == 1 && pos2 == 1) tmp_char = "~";
                        if (pos == 2 && pos2 == 0) tmp_char = "|";
                        if (pos == 2 && pos2 == 1) tmp_char = "‚";
                        pos = 1;
                    }; break;
                #endregion ص
                #region ض
                case 'ض':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "ƒ";
                        if (pos == 0 && pos2 == 1) tmp_char = "†";
                        if (pos == 1 && pos2 == 0) tmp_char = "„";
                        if (pos == 1 && pos2 == 1) tmp_char = "…";
                        if (pos == 2 && pos2 == 0) tmp_char = "ƒ";
                        if (pos == 2 && pos2 == 1) tmp_char = "†";
                        pos = 1;
                    }; break;
                #endregion ض
                #region ط
                case 'ط':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "‡";
                        if (pos == 0 && pos2 == 1) tmp_char = "Š";
                        if (pos == 1 && pos2 == 0) tmp_char = "ˆ";
                        if (pos == 1 && pos2 == 1) tmp_char = "‰";
                        if (pos == 2 && pos2 == 0) tmp_char = "‡";
                        if (pos == 2 && pos2 == 1) tmp_char = "Š";
                        pos = 1;
                    }; break;
                #endregion ط
                #region ظ
                case 'ظ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "‹";
                        if (pos == 0 && pos2 == 1) tmp_char = "Ë";
                        if (pos == 1 && pos2 == 0) tmp_char = "Œ";
                        if (pos == 1 && pos2 == 1) tmp_char = "Ê";
                        if (pos == 2 && pos2 == 0) tmp_char = "‹";
                        if (pos == 2 && pos2 == 1) tmp_char = "Ë";
                        pos = 1;
                    }; break;
                #endregion ظ
                #region ع
                case 'ع':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "“";
                        if (pos == 0 && pos2 == 1) tmp_char = "–";
                        if (pos == 1 && pos2 == 0) tmp_char = "”";
                        if (pos == 1 && pos2 == 1) tmp_char = "•";
                        if (pos == 2 && pos2 == 0) tmp_char = "“";
                        if (pos == 2 && pos2 == 1) tmp_char = "–";
                        pos = 1;
                    }; break;
                #endregion ع
                #region غ
                case 'غ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "—";
                        if (pos == 0 && pos2 == 1) tmp_char = "š";
                        if (pos == 1 && pos2 == 0) tmp_char = "";
                        if (pos == 1 && pos2 == 1) tmp_char = "™";
                        if (pos == 2 && pos2 == 0) tmp_char = "—";
                        if (pos == 2 && pos2 == 1) tmp_char = "š";
                        pos = 1;
                    }; break;
                #endregion غ
                #region ف
                case 'ف':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "›";
                        if (pos == 0 && pos2 == 1) tmp_char = "Î";
                        if (pos == 1 && pos2 == 0) tmp_char = "œ";
                        if (pos == 1 && pos2 == 1) tmp_char = "Ÿ";
                        if (pos == 2 && pos2 == 0) tmp_char = "›";
                        if (pos == 2 && pos2 == 1) tmp_char = "Î";
                        pos = 1;
                    }; break;
                #endregion ف
                #region ق
                case 'ق':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "¡";
                        if (pos == 0 && pos2 == 1) tmp_char = "¤";
                        if (pos == 1 && pos2 == 0) tmp_char = "¢";
                        if (pos == 1 && pos2 == 1) tmp_char = "£";
                        if (pos == 2 && pos2 == 0) tmp_char = "¡";
                        if (pos == 2 && pos2 == 1) tmp_char = "¤";
                        pos = 1;
                    }; break;
                #endregion ق
                #region ک
                case 'ک':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "¥";
                        if (pos == 0 && pos2 == 1) tmp_char = "¨";
                        if (pos == 1 && pos2 == 0) tmp_char = "¦";
                        if (pos == 1 && pos2 == 1) tmp_char = "§";
                        if (pos == 2 && pos2 == 0) tmp_char = "¥";
                        if (pos == 2 && pos2 == 1) tmp_char = "¨";
                        pos = 1;
                    }; break;
                #endregion ک
                #region گ
                case 'گ':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "©";
                        if (pos == 0 && pos2 == 1) tmp_char = "¬";
                        if (pos == 1 && pos2 == 0) tmp_char = "ª";
                        if (pos == 1 && pos2 == 1) tmp_char = "«";
                        if (pos == 2 && pos2 == 0) tmp_char = "©";
                        if (pos == 2 && pos2 == 1) tmp_char = "¬";
                        pos = 1;
                    }; break;
                #endregion گ
                #region ل
                case 'ل':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "Ï";
                        if (pos == 0 && pos2 == 1) tmp_char = "²";
                        if (pos == 1 && pos2 == 0) tmp_char = "®";
                        if (pos == 1 && pos2 == 1) tmp_char = "±";
                        if (pos == 2 && pos2 == 0) tmp_char = "Ï";
                        if (pos == 2 && pos2 == 1) tmp_char = "²";
                        pos = 1;
                    }; break;
                #endregion ل
                #region م
                case 'م':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "³";
                        if (pos == 0 && pos2 == 1) tmp_char = "¶";
                        if (pos == 1 && pos2 == 0) tmp_char = "´";
                        if (pos == 1 && pos2 == 1) tmp_char = "µ";
                        if (pos == 2 && pos2 == 0) tmp_char = "³";
                        if (pos == 2 && pos2 == 1) tmp_char = "¶";
                        pos = 1;
                    }; break;
                #endregion م
                #region ن
                case 'ن':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "·";
                        if (pos == 0 && pos2 == 1) tmp_char = "º";
                        if (pos == 1 && pos2 == 0) tmp_char = "¸";
                        if (pos == 1 && pos2 == 1) tmp_char = "¹";
                        if (pos == 2 && pos2 == 0) tmp_char = "·";
                        if (pos == 2 && pos2 == 1) tmp_char = "º";
                        pos = 1;
                    }; break;
                #endregion ن
                #region و
                case 'و':
                    {
                        if (pos == 0) tmp_char = "»";
                        if (pos == 1) tmp_char = "¼";
                        if (pos == 2) tmp_char = "»";
                        pos = 0;
                    }; break;
                #endregion و
                #region ه
                case 'ه':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "½";
                        if (pos == 0 && pos2 == 1) tmp_char = "À";
                        if (pos == 1 && pos2 == 0) tmp_char = "¾";
                        if (pos == 1 && pos2 == 1) tmp_char = "¿";
                        if (pos == 2 && pos2 == 0) tmp_char = "½";
                        if (pos == 2 && pos2 == 1) tmp_char = "À";
                        pos = 1;
                    }; break;
                #endregion ه
                #region ی
                // Both yeh code points below produce identical outputs, so either spelling of the
                // letter renders the same.
                case 'ی':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "Á";
                        if (pos == 0 && pos2 == 1) tmp_char = "Ä";
                        if (pos == 1 && pos2 == 0) tmp_char = "Â";
                        if (pos == 1 && pos2 == 1) tmp_char = "Ã";
                        if (pos == 2 && pos2 == 0) tmp_char = "Á";
                        if (pos == 2 && pos2 == 1) tmp_char = "Ä";
                        pos = 1;
                    }; break;
                #endregion ی
                #region ي
                // Second yeh code point, handled exactly as the previous case.
                case 'ي':
                    {
                        if (pos == 0 && pos2 == 0) tmp_char = "Á";
                        if (pos == 0 && pos2 == 1) tmp_char = "Ä";
                        if (pos == 1 && pos2 == 0) tmp_char = "Â";
                        if (pos == 1 && pos2 == 1) tmp_char = "Ã";
                        if (pos == 2 && pos2 == 0) tmp_char = "Á";
                        if (pos == 2 && pos2 == 1) tmp_char = "Ä";
                        pos = 1;
                    }; break;
                #endregion ي
                #endregion نیم فاصله
                #region فاصله
                // A space becomes "#" and resets pos, so the next letter is treated as the start
                // of a word.
                case ' ':
                    {
                        tmp_char = "#";
                        pos = 0;
                    }; break;
                #endregion فاصله
                #endregion loop == 0
                // Any other character, including Latin letters, is copied unchanged and leaves pos
                // as it was.
                default: tmp_char = cc[loop].ToString(); break;
            }
            // Appends the pieces in original reading order; the Reverse below turns them into the
            // order the TextMesh draws. Example: original "x 123" arrives as "321 x", builds
            // "x#123", reverses to "321#x", and the digit pass then gives "123#x".
            result += tmp_char;


        }
        // This reversal puts every character, digits included, in reversed order; the pass below
        // undoes it only for runs of two or more digits.
        result = Reverse(result);

        ///////////////////////fix number after fix by number fix before finish

        int tmp_start, tmp_end = 0;
        // Changes are written into the copy cc2 while the checks read the unchanged result, so the
        // swaps never affect the scanning.
        char[] cc2 = result.ToCharArray();

        // Only ASCII digits count; single digits are left alone, since reversing one character
        // changes nothing.
        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == '0' || result[i] == '1' || result[i] == '2' || result[i] == '3' || result[i] == '4' || result[i] == '5' || result[i] == '6' || result[i] == '7' || result[i] == '8' || result[i] == '9')
            {
                // A digit at the last index cannot start a run, so no bounds error can happen
                // here.
                if ((i + 1) < result.Length)
                {
                    if (result[i + 1] == '0' || result[i + 1] == '1' || result[i + 1] == '2' || result[i + 1] == '3' || result[i + 1] == '4' || result[i + 1] == '5' || result[i + 1] == '6' || result[i + 1] == '7' || result[i + 1] == '8' || result[i + 1] == '9')
                    {
                        // tmp_end starts at the last index; this covers a two-digit run at the
                        // very end, where the inner loop does not run.
                        tmp_start = i;
                        tmp_end = result.Length - 1;
                        // Extends the run until the first non-digit; for "12a", i = 0, j = 2 stops
                        // at 'a' and tmp_end = 1.
                        for (int j = i + 2; j < result.Length; j++)
                        {
                            if (result[j] == '0' || result[j] == '1' || result[j] == '2' || result[j] == '3' || result[j] == '4' || result[j] == '5' || result[j] == '6' || result[j] == '7' || result[j] == '8' || result[j] == '9')
                            {
                                if (j == (result.Length - 1))
                                {
                                    tmp_end = j;
                                }
                            }
                            else
                            {
                                tmp_end = j - 1;
                                break;
                            }
                        }
                        // The run is copied out first so it can be written back reversed into cc2;
                        // "321" at indexes 0 to 2 becomes "123".
                        char[] cc3 = new char[tmp_end - tmp_start + 1];
                        for (int h = 0; h < cc3.Length; h++)
                        {
                            cc3[h] = result[tmp_start + h];
                        }
                        // Only indexes tmp_start to tmp_end change, so text around the run keeps
                        // the order set by the earlier reversal.
                        for (int h = 0; h < cc3.Length; h++)
                        {
                            cc2[tmp_start + h] = cc3[cc3.Length - 1 - h];
                        }
                        // Skips past the run; the loop's increment then resumes at the first
                        // character after it.
                        i = tmp_end;
                    }
                }
            }
        }
        // Returns the adjusted copy; the length always equals the length of the reversed result.
        return new string(cc2);
    }

    /// <summary>
    /// Returns the characters of text in reverse order, one UTF-16 unit at a time; an empty string
    /// gives an empty string.
    /// </summary>
    public string Reverse(String text)
    {
        char[] cc = text.ToCharArray();
        string result = string.Empty;

        // Builds the result by appending from the last index down to 0.
        for (int loop = cc.Length-1; loop > -1; loop--)
        {
            result += cc[loop];
        }
        return result;
    }
    /// <summary>
    /// Looks up font_name first in the Persian list, then in the English list. It loads the
    /// matching asset from Resources (the bold variant when f[38] is about 1) and sets
    /// HAS_PERSIAN_FONT by which list matched.
    /// </summary>
    private void selectFont(String font_name)
    {
        // Returns on the first match, so the English list is only searched for names that are not
        // Persian.
        for (int i = 0; i < PERSIAN_FONT_LIST.Count; i++)
        {
            if (font_name == this.PERSIAN_FONT_LIST[i])
            {
                String tmp;
                switch (font_name)
                {
                    case "B Esfehan":
                        {
                            // For some names both branches give the same asset, so f[38] has no
                            // effect for those fonts.
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_esfahan"; } else { tmp = "F_esfahan"; }
                        }; break;
                    case "B Farnaz":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_farnaz"; } else { tmp = "F_farnaz"; }
                        }; break;
                    case "B Homa":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_homa"; } else { tmp = "F_homa"; }
                        }; break;
                    case "B Kamran":
                        {
                            // Here the bold flag selects a separate bold asset.
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_kamran Bold"; } else { tmp = "F_kamran"; }
                        }; break;
                    case "B Koodak":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_koodak"; } else { tmp = "F_koodak"; }
                        }; break;
                    case "B Mehr":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_Mehr Bold"; } else { tmp = "F_Mehr Bold"; }
                        }; break;
                    case "B Mitra":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_mitra Bold"; } else { tmp = "F_mitra"; }
                        }; break;
                    case "B Nazanin":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_nazanin Bold"; } else { tmp = "F_nazanin"; }
                        }; break;
                    case "B Roya":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_roya Bold"; } else { tmp = "F_roya"; }
                        }; break;
                    case "B Tabassom":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_tabasom"; } else { tmp = "F_tabasom"; }
                        }; break;
                    case "B Traffic":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_trafic Bold"; } else { tmp = "F_trafic"; }
                        }; break;
                    case "B Yagut":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_yaghot Bold"; } else { tmp = "F_yaghot"; }
                        }; break;
                    case "B Yekan":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_yekan"; } else { tmp = "F_yekan"; }
                        }; break;
                    case "B ZAR":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_zar Bold"; } else { tmp = "F_zar"; }
                        }; break;
                    case "B Mj_Shafigh":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_shafigh"; } else { tmp = "F_shafigh"; }
                        }; break;
                    // Reached only for a name that is in the list but has no case.
                    default:
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "F_nazanin Bold"; } else { tmp = "F_nazanin"; }
                        }; break;
                }
                // The asset path is the folder plus the chosen file name; the asset must exist,
                // because the caller uses fontResource.name and its material at once.
                fontResource = (Font)Resources.Load("Font/Persian/" + tmp);
                HAS_PERSIAN_FONT = true;
                return;
            }
        }
        // English names are matched exactly, as written in ENGLISH_FONT_LIST.
        for (int i = 0; i < ENGLISH_FONT_LIST.Count; i++)
        {
            if (font_name == ENGLISH_FONT_LIST[i])
            {
                string tmp;
                switch (font_name)
                {
                    case "Arial":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "arialbd_0"; } else { tmp = "arial_0"; }
                        }; break;
                    case "Georgia":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "georgiab_0"; } else { tmp = "georgia_0"; }
                        }; break;
                    case "Myriad Pro":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "MyriadPro-Bold_0"; } else { tmp = "MyriadPro-Regular_0"; }
                        }; break;
                    case "Tahoma":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "tahomabd_0"; } else { tmp = "tahoma_0"; }
                        }; break;
                    case "Trebuchet MS":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "trebucbd_0"; } else { tmp = "trebuc_0"; }
                        }; break;
                    case "verdana":
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "verdanab_0"; } else { tmp = "verdana_0"; }
                        }; break;
                    // Same kind of fallback for a listed English name without a case.
                    default:
                        {
                            if (f[38] > 0.5f && f[38] < 1.5f) { tmp = "tahomabd_0"; } else { tmp = "tahoma_0"; }
                        }; break;
                }
                // HAS_PERSIAN_FONT is cleared after the load, so English text skips Reverse and
                // ReplaceChar.
                fontResource = (Font)Resources.Load("Font/English/" + tmp);
                HAS_PERSIAN_FONT = false;
                return;
            }
        }
        // A name in neither list gets the Persian list's default font.
        fontResource = (Font)Resources.Load("Font/Persian/" + ((f[38] > 0.5f && f[38] < 1.5f) ? "F_nazanin Bold" : "F_nazanin"));
    }
}
