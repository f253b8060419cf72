/*
 * Builds, once at start-up, a world-space line of Arabic-script text and, when switched on, a
 * coloured rounded-rectangle panel behind it. Start creates a TextMesh object with a font and
 * material from Resources and takes size, colours, offsets and switches from the f table. It
 * passes s[0] through Reverse and then ReplaceChar, which swaps each letter for one substitute
 * character picked by whether its neighbours join it. ReplaceChar depends on receiving reversed
 * text. For the panel, Start creates a second object whose mesh CreatMesh fills as a triangle fan,
 * and the private fields carry the created objects between them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Test txt.
/// </summary>
public class test_Txt : MonoBehaviour
{
    /// <summary>
    /// Cached from the text object created in Start. Font, material and displayed text are all set
    /// through it.
    /// </summary>
    private TextMesh textMeshComponent;
    private MeshRenderer meshRendererComponent;
    private Font fontResource;
    /// <summary>
    /// Holds the substitute for the character ReplaceChar is handling. The switch sets it before
    /// each append, and as a field it keeps the last value between iterations and between calls.
    /// </summary>
    private string tmp_char;
    /// <summary>
    /// Created in Start as a new root object, not as a child of this one, so it does not follow
    /// this component's transform.
    /// </summary>
    private GameObject myTextObject;
    /// <summary>
    /// Exists only when the background switch f[39] is on. CreatMesh writes into its MeshFilter, so
    /// CreatMesh needs this object to exist already.
    /// </summary>
    private GameObject  myBackGroundTextObject;
    /// <summary>
    /// Appended to the names of the created objects, giving txt_ plus num and Back_Ground_txt_ plus
    /// num, so several instances in one scene get different object names.
    /// </summary>
    public  int num;
    //============================================
    public  float X = 0F, Y = 0F, Z = 0;//on pos
    public  float W = 800.00F, H = 600.00F, z = 98F;
    //============================================
    private float[] f = new float[] {100.00F,
                                      20.00F,
                                      0,
                                      0,
                                      0.00F,    //4  = Off_X
                                      0.00F,    //5  = Off_Y
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,   //29  = chromakey
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                     18.00F,   //34  = font_size
                                      1.00F,   //35  = R
                                      0.00F,   //36  = G
                                      0.00F,   //37  = B
                                      1.00F,   //38  = A

                                      1.00F,   //39  = have_background
                                      0.00F,   //40  = background_R
                                      1.00F,   //41  = background_G
                                      0.00F,   //42  = background_B
                                      1.00F,   //43  = background_A

                                        320,   //44  = size_x
                                         20,   //45  = size_y
                                          5,   //46  = radius
                                      0.00F,
                                      0.00F,
                                      0.00F,
                                      0.00F,

                                      0.00F,   //51  = background_x
                                      0.00F,   //52  = background_y
    };
    //============================================
    public string[] s = new string[] {"سلام امروز میای سینما ساعت 7:30 سینما هویزه"};

    /// <summary>
    /// Everything is built here once, so changing f, s, X, Y, Z or z afterwards does not alter the
    /// created objects. Start reads these entries of f: 4 and 5 for the text offset, 29 for
    /// chromakey, 34 for font size, 35 to 38 for text RGBA, 39 for the background switch, 40 to 43
    /// for background RGBA, and 51 and 52 for the background offset. CreatMesh reads 44 to 46.
    /// </summary>
    void Start()
    {
        myTextObject = new GameObject();                           //create a GameObject
        myTextObject.name = ("txt_" + num);                        //name the GameObject
        myTextObject.AddComponent<TextMesh>();                     //give it a TextMesh Compoent
        myTextObject.AddComponent<MeshRenderer>();                 //give it a MeshRenderer Compoentt
        textMeshComponent = myTextObject.GetComponent(typeof(TextMesh)) as TextMesh; //get the textMesh Compoennt
        meshRendererComponent = myTextObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;//get the MeshRenderer Component
        // If this asset is not found under a Resources folder, Resources.Load returns null and
        // reading fontResource.name a few lines down throws. Start then stops before the text is
        // coloured, sized or placed.
        fontResource = (Font)Resources.Load("Font/F_NAZANI_0");    //Obviously, a valid font name is required.
        textMeshComponent.font = fontResource;                      //Set the font
        // A new material on Unity's built-in 3D text shader is created for each instance. The next
        // lines name it after the font and give it the font's own texture, so the glyphs are drawn
        // from that font's atlas.
        Material test = new Material(Shader.Find("GUI/3D Text Shader"));//load a 3D Text Shade and assign it to the Materia variable we created

        test.name = "text_material_" + fontResource.name;
        test.mainTexture = fontResource.material.mainTexture;                  //assign the main texture of our font to it
        textMeshComponent.GetComponent<Renderer>().material = test;            //link it to the font
        // The text colour comes from f[35] to f[38]. With the defaults this is opaque (1, 0, 0,
        // 1).
        myTextObject.GetComponent<Renderer>().material.color = new Color(f[35], f[36], f[37], f[38]);
        // The colour is read back so that its RGB can be reused below with only the alpha changed.
        Color color_0 = myTextObject.GetComponent<Renderer>().material.color;
        // The size in f[34] is multiplied by 11 and then truncated. The default 18 gives fontSize
        // 198, and a value of 1.05 gives 11.55, cut to 11.
        textMeshComponent.fontSize = (int)(f[34] * 11f);
        // A switch in f counts as on only when its value lies strictly between 0.5 and 1.5, so 1
        // turns it on while 0, 2 or -1 do not. With chromakey on, the text keeps its RGB but gets
        // alpha 0, so it is invisible.
        if (f[29] > 0.5 && f[29] < 1.5)
        {
     myTextObject.GetComponent<Renderer>().material.color = new Color(color_0.r, color_0.g, color_0.b, 0);
        }
        // A centred anchor makes the transform position the middle of the text. The panel mesh is
        // also centred on its origin, so equal offsets line the two up.
        textMeshComponent.anchor = TextAnchor.MiddleCenter;
        // Only the first entry of s is displayed. An empty string gives empty text, while an empty
        // array makes this index throw.
        string out_text = s[0];
        // Reversing before ReplaceChar is required. ReplaceChar walks its input from the end, so
        // on reversed text it visits characters in reading order, and it reverses its result back
        // at the end. Example with the letters ب then ت: reversing gives ت then ب. ReplaceChar
        // gives M for ب (a letter follows and nothing joins before it) and S for ت (joined from
        // before, last in the text). It builds MS and returns SM.
        out_text = Reverse(out_text);
        out_text = ReplaceChar(out_text);
       
        textMeshComponent.text = out_text; //این پارامتر باید به گونه ای باشد که در هنگام نمایش بصورت معکوس باشد یعنی
        //باید واژه ها و حروف بھم ریخته باشند
       myTextObject.transform.position = new Vector3(X+f[4], Y+f[5], Z + z);           ////this vector is now defined to hold the position of where the text object will be centered

        // The panel is built only when f[39] is near 1. The default is 1.00, so the panel is on
        // unless that entry is changed.
        if (f[39] > 0.5 && f[39] < 1.5)
        {

            myBackGroundTextObject = new GameObject("Back_Ground_txt_" + num);
            myBackGroundTextObject.AddComponent<MeshFilter>();
            // The MeshFilter must hold a mesh before CreatMesh runs, because CreatMesh writes
            // vertices and triangles into this object's mesh. Calling CreatMesh before this point
            // throws, since myBackGroundTextObject is still null.
            myBackGroundTextObject.GetComponent<MeshFilter>().mesh = new Mesh();
            myBackGroundTextObject.GetComponent<MeshFilter>().mesh.Clear();
            CreatMesh();
            myBackGroundTextObject.AddComponent<MeshRenderer>();
            // The panel uses a material asset from Resources. Only its colour is changed below.
            myBackGroundTextObject.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text");
            // The background colour comes from f[40] to f[43]. With the defaults this is opaque
            // (0, 1, 0, 1).
            myBackGroundTextObject.GetComponent<Renderer>().material.color = new Color(f[40], f[41], f[42], f[43]);
            Color color_1 = myBackGroundTextObject.GetComponent<Renderer>().material.color;
            // The same chromakey switch as for the text applies: f[29] near 1 keeps the panel's
            // RGB but sets alpha 0.
            if (f[29] > 0.5 && f[29] < 1.5)
            {
                myBackGroundTextObject.GetComponent<Renderer>().material.color = new Color(color_1.r, color_1.g, color_1.b, 0);
            }
            // The panel gets its own offsets f[51] and f[52], separate from the text's f[4] and
            // f[5]. With both pairs equal, the panel centre sits on the text centre.
            myBackGroundTextObject.transform.position = new Vector3(X + f[51], Y + f[52], Z + z);           ////this vector is now defined to hold the position of where the text object will be centered
            
        }
    }
    //--------------------
    public void CreatMesh()
    {
        Vector3 tmp = new Vector3(0, 0, 0);
        Vector3 tmp1 = new Vector3(2, -1, 0);
        Vector3 tmp2 = new Vector3(-2, -1, 0);
        Vector3 tmp3 = new Vector3(-2, 1, 0);
        Vector3 tmp4 = new Vector3(2, 1, 0);
        // Vertex 0 is the centre of the fan at the local origin, and every triangle built below
        // includes it.
        Vector3 tmp5 = new Vector3(0, 0, 0);
        // f[44] and f[45] are full width and height, halved here to measure from the centre. The
        // defaults 320 by 20 give size_x 160 and size_y 10.
        float size_x = f[44] / 2;
        float size_y = f[45] / 2;
        float radius = f[46];
        float tx, ty;
        // Each corner arc advances in steps of 1.57 divided by quality radians. Since 1.57 is just
        // under a quarter turn, each corner gets roughly thirty points, the exact count depending
        // on float rounding.
        float quality = 30;

        List<Vector3> newVertices = new List<Vector3>();
        // The corner radius is capped at the smaller half-size so that arcs on the same side
        // cannot cross. With the defaults, radius 5 stays 5. A radius of 15 would be cut to 10,
        // which makes the short ends fully round.
        if (size_x < size_y)
        {
            if (radius > size_x)
            {
                radius = size_x;
            }
        }
        else
        {
            if (radius > size_y)
            {
                radius = size_y;
            }
        }
      

        newVertices.Add(tmp5);
        // Vertex 1 is where the bottom-right arc meets the right edge, (160, -5) with the
        // defaults. The first arc point follows at (160, 5), so the first triangle covers the
        // straight part of the right side.
        newVertices.Add(new Vector3(size_x, (-1) * (size_y - radius), 0));
        float i = 0;
        // Top-right corner: the angle rises from 0 around the centre (size_x - radius, size_y -
        // radius), so the points run from the right edge up to the top edge.
        while (i < 1.57f)
        {

            ty = radius * Mathf.Sin(i);
            tx = radius * Mathf.Cos(i);
            newVertices.Add(new Vector3(size_x - radius + tx, size_y - radius + ty, 0));
            i += (1.57f) / (quality);
        }
        // The arc's end point on the top edge is added explicitly, because the stepped angle may
        // stop short of the quarter turn.
        newVertices.Add(new Vector3(size_x - radius, size_y, 0));

        i = 1.57f;

        // Top-left corner: the angle falls back toward 0 and x is mirrored by subtracting the
        // cosine. The points run from the top edge down to the left edge, keeping the outline
        // counterclockwise.
        while (i > 0)
        {
            ty = radius * Mathf.Sin(i);
            tx = radius * Mathf.Cos(i);
            newVertices.Add(new Vector3((-1) * (size_x - radius) - tx, size_y - radius + ty, 0));
            i -= (1.57f) / (quality);
        }
        // This point closes the top-left arc on the left edge, where the falling angle never
        // reaches exactly 0.
        newVertices.Add(new Vector3((-1) * size_x, size_y - radius, 0));
        i = 0;
        // Bottom-left corner: both x and y are mirrored, and the rising angle carries the outline
        // from the left edge to the bottom edge.
        while (i < 1.57f)
        {
            ty = radius * Mathf.Sin(i);
            tx = radius * Mathf.Cos(i);
            newVertices.Add(new Vector3((-1) * (size_x - radius) - tx, (-1) * (size_y - radius) - ty, 0));
            i += (1.57f) / (quality);
        }
        // This point closes the bottom-left arc on the bottom edge.
        newVertices.Add(new Vector3((-1) * (size_x - radius), (-1) * size_y, 0));
        i = 1.57f;
        // Bottom-right corner: only y is mirrored and the angle falls, so the last points approach
        // vertex 1 on the right edge, which closes the outline.
        while (i > 0)
        {
            ty = radius * Mathf.Sin(i);
            tx = radius * Mathf.Cos(i);
            newVertices.Add(new Vector3(size_x - radius + tx, (-1) * (size_y - radius) - ty, 0));
            i -= (1.57f) / (quality);
        }

        for (int x = 0; x < newVertices.Count; x++)
        {
            myBackGroundTextObject.GetComponent<MeshFilter>().mesh.vertices = newVertices.ToArray();
        }
        // Vertices are assigned before triangles, because Unity rejects triangle indices that
        // point past the current vertex array.
        List<int> newTriangles = new List<int>();
        // Fan triangulation joins each pair of neighbouring outline points to the centre in the
        // order (rim, centre, next rim). The outline runs counterclockwise in x and y, so this
        // order winds each triangle clockwise seen from the negative z side, which Unity draws as
        // the front face.
        for (int i1 = 1; i1 < newVertices.Count - 1; i1++)
        {
            newTriangles.Add(i1);
            newTriangles.Add(0);
            newTriangles.Add(i1 + 1);

        }
        // The last triangle joins the final bottom-right point back to vertex 1, covering the gap
        // where the outline wraps around.
        newTriangles.Add(newVertices.Count - 1);
        newTriangles.Add(0);
        newTriangles.Add(1);

        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.triangles = newTriangles.ToArray();
       

        // Normals and bounds are recomputed from the new vertices once the triangles are in place.
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateNormals();
        myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();

        Mesh mesh = myBackGroundTextObject.GetComponent<MeshFilter>().mesh;
    }
    //--------------------
    //===========================
    /// <summary>
    /// Replaces the characters in case of using in usual webgl build
    /// </summary>
    /// <returns>The char.</returns>
    /// <param name="text">Text.</param>
    public string ReplaceChar(string text)
    {

        // Expects text that is already reversed, as Start supplies it. Walking from the last index
        // to the first then visits characters in reading order, so index i - 1 is the character
        // that follows in reading order and prev_joins describes the one before. Given unreversed
        // text, the two neighbour roles swap and the wrong forms are picked.
        char[] myCharArray = text.ToCharArray();
        string out_text = string.Empty;
        // prev_joins is 1 after a letter that connects forward and 0 after anything that breaks
        // joining. It starts at 0, so the first character in reading order has nothing joined
        // before it.
        int prev_joins = 0;
        int next_is_letter = 0;
        for (int i = myCharArray.Length - 1; i > -1; i--)
        {
            // next_is_letter is 0 at the end of the text (i - 1 < 0) or when the following
            // character is a space, an ASCII digit, or one of the listed Arabic or ASCII
            // punctuation marks. Any other following character, including Latin letters, Persian
            // digits and the ASCII comma, counts as a letter the current one can join.
            if (i - 1 < 0 || myCharArray[i - 1] == ' ' || myCharArray[i - 1] == '0' || myCharArray[i - 1] == '1' || myCharArray[i - 1] == '2' || myCharArray[i - 1] == '3' || myCharArray[i - 1] == '4' || myCharArray[i - 1] == '5' || myCharArray[i - 1] == '6' || myCharArray[i - 1] == '7' || myCharArray[i - 1] == '8' || myCharArray[i - 1] == '9' || myCharArray[i - 1] == '؛' || myCharArray[i - 1] == '،' || myCharArray[i - 1] == '_' || myCharArray[i - 1] == '؟' || myCharArray[i - 1] == '.' || myCharArray[i - 1] == '/' || myCharArray[i - 1] == '-'
                                          || myCharArray[i - 1] == '=' || myCharArray[i - 1] == '!' || myCharArray[i - 1] == '(' || myCharArray[i - 1] == ')' || myCharArray[i - 1] == '*' || myCharArray[i - 1] == '+' || myCharArray[i - 1] == '%' || myCharArray[i - 1] == '<' || myCharArray[i - 1] == '>'
                                          || myCharArray[i - 1] == '^' || myCharArray[i - 1] == '&'
                                          )
            {
                next_is_letter = 0;
            }
            else
            {
                next_is_letter = 1;
            }
            // Each case sets tmp_char to one substitute character and sets prev_joins for the next
            // character. The joining letters choose among four forms from the pair (prev_joins,
            // next_is_letter), and the letters that never connect forward choose between two forms
            // from prev_joins alone.
            switch (myCharArray[i])
            {
                // ASCII digits pass through unchanged but reset prev_joins, so a letter after a
                // digit takes an unjoined-before form.
                case '0':
                    tmp_char = "0";
                    prev_joins = 0;
                    break;
                case '1':
                    tmp_char = "1";
                    prev_joins = 0;
                    break;
                case '2':
                    tmp_char = "2";
                    prev_joins = 0;
                    break;
                case '3':
                    tmp_char = "3";
                    prev_joins = 0;
                    break;
                case '4':
                    tmp_char = "4";
                    prev_joins = 0;
                    break;
                case '5':
                    tmp_char = "5";
                    prev_joins = 0;
                    break;
                case '6':
                    tmp_char = "6";
                    prev_joins = 0;
                    break;
                case '7':
                    tmp_char = "7";
                    prev_joins = 0;
                    break;
                case '8':
                    tmp_char = "8";
                    prev_joins = 0;
                    break;
                case '9':
                    tmp_char = "9";
                    prev_joins = 0;
                    break;
                // The Arabic semicolon, Arabic comma and Arabic question mark become their ASCII
                // counterparts, and like the other punctuation they break joining.
                case '؛':
                    tmp_char = ";";
                    prev_joins = 0;
                    break;
                case '،':
                    tmp_char = ",";
                    prev_joins = 0;
                    break;
                // Some ASCII symbols are remapped to other symbols instead of being kept:
                // underscore becomes @, caret becomes a colon, and ampersand becomes a double
                // quote. These mappings are fixed and do not depend on neighbours.
                case '_':
                    tmp_char = "@";
                    prev_joins = 0;
                    break;
                case '؟':
                    tmp_char = "?";
                    prev_joins = 0;
                    break;
                case '.':
                    tmp_char = ".";
                    prev_joins = 0;
                    break;
                case '/':
                    tmp_char = "/";
                    prev_joins = 0;
                    break;
                case '-':
                    tmp_char = "-";
                    prev_joins = 0;
                    break;
                case '=':
                    tmp_char = "=";
                    prev_joins = 0;
                    break;
                case '!':
                    tmp_char = "!";
                    prev_joins = 0;
                    break;
                // The parentheses are swapped. Because the whole result is later reversed,
                // swapping them keeps each pair opening toward its contents when drawn left to
                // right.
                case '(':
                    tmp_char = ")";
                    prev_joins = 0;
                    break;
                case ')':
                    tmp_char = "(";
                    prev_joins = 0;
                    break;
                case '*':
                    tmp_char = "*";
                    prev_joins = 0;
                    break;
                case '+':
                    tmp_char = "+";
                    prev_joins = 0;
                    break;
                case '%':
                    tmp_char = "%";
                    prev_joins = 0;
                    break;
                case '<':
                    tmp_char = "<";
                    prev_joins = 0;
                    break;
                case '>':
                    tmp_char = ">";
                    prev_joins = 0;
                    break;
                case '^':
                    tmp_char = ":";
                    prev_joins = 0;
                    break;
                case '&':
                    tmp_char = "\"";
                    prev_joins = 0;
                    break;

                // For this letter, the pairs (0, 0) and (1, 0) both give E, the same substitute
                // the standalone hamza case below uses. It still sets prev_joins to 1, so a letter
                // after it takes a joined-before form.
                case 'ئ':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "E";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "G";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "E";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "F";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "E";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "G";
                    }
                    prev_joins = 1;
                    break;
                // Standalone hamza has one form whatever its neighbours are, and it breaks joining
                // for the next letter.
                case 'ء':
                    tmp_char = "E";
                    prev_joins = 0;
                    break;
                case 'آ':
                    // Madda alef joins only to the letter before it, so only prev_joins matters.
                    // It then resets prev_joins to 0, so the following letter takes an
                    // unjoined-before form.
                    if (prev_joins == 0)
                    {
                        tmp_char = "A";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "B";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "A";
                    }
                    prev_joins = 0;
                    break;
                // Example: for ب then ا, ب is followed by a letter with nothing before it and
                // gives M. ا comes after a letter that connects forward and gives I. The built
                // string MI is reversed to IM on return.
                case 'ا':
                    if (prev_joins == 0)
                    {
                        tmp_char = "H";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "I";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "H";
                    }
                    prev_joins = 0;
                    break;
                //  ************* b **********************

                case 'ب':

                    // The pattern for connecting letters, shown here for ب, is: (0, 0) nothing
                    // joined on either side gives J, (0, 1) joins only the next letter gives M,
                    // (1, 0) joined only from the previous gives K, and (1, 1) joined on both
                    // sides gives L. The prev_joins == 2 tests give the same results as prev_joins
                    // == 0.
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "J";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "M";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "K";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "L";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "J";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "M";
                    }
                    // Setting prev_joins to 1 tells the next character that this letter connects
                    // forward. This happens even when nothing joinable follows, and in that case
                    // the next character is one of those that reset prev_joins, a letter that
                    // comes after a space for instance, or it falls to the default case.
                    prev_joins = 1;
                    break;



                //  ********************p *********************** پ


                case 'پ':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "N";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Q";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "O";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "P";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "N";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Q";
                    }
                    prev_joins = 1;
                    break;


                // ********************** t ***********************ت

                case 'ت':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "R";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "U";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "S";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "T";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "R";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "U";
                    }
                    prev_joins = 1;
                    break;


                // ********************* ث ************************

                case 'ث':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "V";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Y";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "W";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "X";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "V";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Y";
                    }
                    prev_joins = 1;
                    break;

                // ********************** j ***********************

                case 'ج':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "Z";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        // The substitutes for this letter include ASCII brackets. The form joined
                        // on both sides is written as a backslash escape but is still a single
                        // character, like every other substitute.
                        tmp_char = "]";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "[";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "\\";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "Z";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "]";
                    }
                    prev_joins = 1;
                    break;
                // ************** ch ***************
                case 'چ':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "^";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "a";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "_";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "`";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "^";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "a";
                    }
                    prev_joins = 1;
                    break;
                // ************ h *****************
                case 'ح':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "b";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "e";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "c";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "d";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "b";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "e";
                    }
                    prev_joins = 1;
                    break;
                // ************** kh ***************
                case 'خ':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "f";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "i";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "g";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "h";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "f";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "i";
                    }
                    prev_joins = 1;
                    break;
                // ************ *** dal دال
                case 'د':
                    // Dal, and the other letters here that only join backward (ذ, ر, ز, ژ and و),
                    // ignore next_is_letter and reset prev_joins to 0 after themselves.
                    if (prev_joins == 0)
                    {
                        tmp_char = "j";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "k";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "j";
                    }
                    prev_joins = 0;
                    break;
                // ********** *** zal ذال
                case 'ذ':
                    if (prev_joins == 0)
                    {
                        tmp_char = "l";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "m";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "l";
                    }
                    prev_joins = 0;
                    break;
                // ************** *** re ره
                case 'ر':
                    if (prev_joins == 0)
                    {
                        tmp_char = "n";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "o";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "n";
                    }
                    prev_joins = 0;
                    break;
                // ********** *** ze زه
                case 'ز':
                    if (prev_joins == 0)
                    {
                        tmp_char = "p";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "q";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "p";
                    }
                    prev_joins = 0;
                    break;
                // ************** *** zhe ژه
                case 'ژ':
                    if (prev_joins == 0)
                    {
                        tmp_char = "r";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "s";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "r";
                    }
                    prev_joins = 0;
                    break;
                // ********** *** sin سين
                case 'س':

                    // Sin and the following letters up to ه use the same four-form pattern as ب,
                    // each with its own four substitutes.
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "t";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "w";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "u";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "v";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "t";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "w";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** shin شين
                case 'ش':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "x";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "{";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "y";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "z";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "x";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "{";
                    }
                    prev_joins = 1;
                    break;
                //  *********** *** s صاد
                case 'ص':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "|";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        // From here on the substitutes are characters outside ASCII. They survive
                        // only if the source file keeps its text encoding, since a changed
                        // encoding would silently change these literals.
                        tmp_char = "‚";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "}";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "~";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "|";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "‚";
                    }
                    prev_joins = 1;
                    break;
                // ************* *** d ضاد
                case 'ض':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "ƒ";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "†";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "„";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "…";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "ƒ";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "†";
                    }
                    prev_joins = 1;
                    break;
                // ************* *** t طاء
                case 'ط':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "‡";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Š";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "ˆ";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "‰";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "‡";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Š";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** th ظاء
                case 'ظ':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "‹";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Ë";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "Œ";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "Ê";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "‹";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Ë";
                    }
                    prev_joins = 1;
                    break;
                // ************* * عين
                case 'ع':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "“";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "–";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "”";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "•";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "“";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "–";
                    }
                    prev_joins = 1;
                    break;
                // ********** *** gh غين
                case 'غ':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "—";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "š";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "™";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "—";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "š";
                    }
                    prev_joins = 1;
                    break;
                // ********** *** f فاء
                case 'ف':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "›";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Î";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "œ";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "Ÿ";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "›";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Î";
                    }
                    prev_joins = 1;
                    break;
                // ************* *** q قاف
                case 'ق':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "¡";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "¤";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "¢";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "£";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "¡";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "¤";
                    }
                    prev_joins = 1;
                    break;
                // ************* *** k كاف
                case 'ک':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "¥";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "¨";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "¦";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "§";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "¥";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "¨";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** gu"G" گاف
                case 'گ':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "©";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "¬";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "ª";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "«";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "©";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "¬";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** l لام
                case 'ل':
                    // Lam is substituted on its own. There is no look-ahead for a following alef,
                    // so lam and alef each take their separate forms instead of a combined one.
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "Ï";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "²";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "®";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "±";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "Ï";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "²";
                    }
                    prev_joins = 1;
                    break;
                // ******************** *** m ميم
                case 'م':

                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "³";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "¶";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "´";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "µ";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "³";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "¶";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** n نون
                case 'ن':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "·";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "º";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "¸";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "¹";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "·";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "º";
                    }
                    prev_joins = 1;
                    break;
                // ************** *** v واو
                case 'و':
                    if (prev_joins == 0)
                    {
                        tmp_char = "»";
                    }
                    if (prev_joins == 1)
                    {
                        tmp_char = "¼";
                    }
                    if (prev_joins == 2)
                    {
                        tmp_char = "»";
                    }
                    prev_joins = 0;
                    break;
                // ************** *** h هاء
                case 'ه':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "½";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "À";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "¾";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "¿";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "½";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "À";
                    }
                    prev_joins = 1;
                    break;
                // This is the Persian form of ya, which follows the four-form pattern.
                case 'ی':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "Á";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Ä";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "Â";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "Ã";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "Á";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Ä";
                    }
                    prev_joins = 1;
                    break;
                // Arabic yeh gets exactly the same substitutes as the Persian form above, so text
                // typed with either ya gives identical output.
                case 'ي':
                    if (prev_joins == 0 && next_is_letter == 0)
                    {
                        tmp_char = "Á";
                    }
                    if (prev_joins == 0 && next_is_letter == 1)
                    {
                        tmp_char = "Ä";
                    }
                    if (prev_joins == 1 && next_is_letter == 0)
                    {
                        tmp_char = "Â";
                    }
                    if (prev_joins == 1 && next_is_letter == 1)
                    {
                        tmp_char = "Ã";
                    }
                    if (prev_joins == 2 && next_is_letter == 0)
                    {
                        tmp_char = "Á";
                    }
                    if (prev_joins == 2 && next_is_letter == 1)
                    {
                        tmp_char = "Ä";
                    }
                    prev_joins = 1;
                    break;



                // A space becomes # and resets prev_joins. Space is also in the list above, so a
                // letter just before a space takes its form with nothing joinable following.
                case ' ':
                    tmp_char = "#";
                    prev_joins = 0;
                    break;


                // Characters without a case, such as Latin letters, the ASCII comma and colon,
                // Persian digits and diacritic marks, are copied unchanged. This case leaves
                // prev_joins as it was, so the joining state carries across them to the next
                // character.
                default:
                    tmp_char = myCharArray[i].ToString();
                    break;
            }

            // Appending in visiting order builds the substitutes in reading order.
            out_text = out_text + tmp_char;

        }
        // The final reversal gives the result in the same reversed order the caller passed in, now
        // with substituted characters, ready for a renderer that lays text out left to right.
        out_text = Reverse(out_text);
        return out_text;


    }

    //===========================
    /// <summary>
    /// ساختن متن برعکس
    /// </summary>
    /// <returns>The reverse.</returns>
    /// <param name="text">Text.</param>
    public string Reverse(string text)
    {

        // Reversal works on single UTF-16 chars, so reversing twice gives back the original
        // string, which Start and ReplaceChar rely on. An empty string gives an empty string, and
        // a null argument throws at ToCharArray.
        char[] myCharArray = text.ToCharArray();
        string out_text = string.Empty;
        for (int i = myCharArray.Length - 1; i > -1; i--)
        {
            // The result is built by appending characters from the last index down to index 0.
            out_text += myCharArray[i];
        }

        return out_text;

    }

}
