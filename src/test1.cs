/*
 * Loads a font from Resources, builds a text object at runtime, reads a string named txt_sample
 * from a JSON text file in the data folder, and shows it after turning each character into an
 * output character for that font. Start runs the whole flow once. It creates the object and its
 * components, reads and parses the file, then passes the string through Reverse and ReplaceChar
 * before assigning it. ReplaceChar walks its input backward and picks each output from two flags.
 * One flag is carried over from the previous step and the other comes from the neighbouring
 * character. The public field tmp_char holds the current output between steps.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// All work happens once in Start; Update is empty, so the displayed text never changes after the
/// first frame.
/// </summary>
public class test1 : MonoBehaviour {

	/// <summary>
	/// Scratch value for ReplaceChar: each switch branch writes the output for the current
	/// character here before it is appended to the result. Because it is a public field, it still
	/// holds the last output after the call returns.
	/// </summary>
	public string tmp_char;

	// GameObject to contain the TextMesh component
	GameObject myTextObject;

	// TextMesh component
	TextMesh textMeshComponent;

	// for a TextMesh to appear in the game, it also needs a MeshRenderer for its material
	MeshRenderer meshRendererComponent;

	// the font resource to use
	Font fontResource;

	/// <summary>
	/// Builds the reversed string by appending characters from the last index to the first. For
	/// "abc": i=2 gives "c", i=1 gives "cb", i=0 gives "cba". An empty string returns String.Empty,
	/// and a null argument throws at ToCharArray. Each += creates a new string, so cost grows with
	/// the square of the length.
	/// </summary>
	public string Reverse(string text)
	{
		char[] charArray = text.ToCharArray();
		string reverse    = String.Empty;
		for (int i = charArray.Length - 1; i > -1; i--)
		{
			reverse += charArray[i];
		}
		return reverse;
	}

	// Use this for initialization
	void Start ()
	{
		// The text object is created in code at the scene root, and both components are added
		// before their references are fetched below.
		myTextObject = new GameObject ();
		myTextObject.AddComponent<TextMesh> ();
		myTextObject.AddComponent<MeshRenderer> ();

		textMeshComponent = myTextObject.GetComponent (typeof(TextMesh)) as TextMesh;
		meshRendererComponent = myTextObject.GetComponent (typeof(MeshRenderer)) as MeshRenderer;

		// Resources.Load returns null when no asset exists at this path under a Resources folder,
		// and the as-cast yields null when the asset is not a Font; in either case reading
		// fontResource.material a few lines below throws.
		fontResource = Resources.Load ("Font/F_NAZANI_0") as Font;

		textMeshComponent.font = fontResource;
		// Size in points of the font glyphs used by the TextMesh.
		textMeshComponent.fontSize = 80;
		// The renderer draws with the font's material, which holds the texture of that font's
		// glyphs.
		textMeshComponent.GetComponent<Renderer>().material = fontResource.material;

		//Sets the font color.
		textMeshComponent.font.material.color = Color.red;

		// The whole file is read from the project's data folder (Application.dataPath). A missing
		// file throws, so Start stops early and the object is left without text.
		StreamReader sr = new StreamReader(Application.dataPath + "/jsn3.txt");
		string fileContents = sr.ReadToEnd();
		sr.Close();

		string txt_sample;

		// Logs the raw file contents to the Unity console.
		print(fileContents);
		// JSONInStream receives the raw file text; the call below asks it for the value under the
		// key txt_sample. Reverse needs that value to be non-null.
		JSONInStream json = new JSONInStream(fileContents);

		json.Content ("txt_sample", out txt_sample);

		// Order matters here. The string is reversed first and ReplaceChar walks it backward, so
		// it visits the characters in their file order. ReplaceChar's final reverse then leaves
		// its outputs in reverse file order, last character first.
		txt_sample=Reverse (txt_sample);
		txt_sample=ReplaceChar(txt_sample);

		// Specify the text to show
		textMeshComponent.text = txt_sample;

		// Centres the text on the object's position both horizontally and vertically.
		textMeshComponent.anchor = TextAnchor.MiddleCenter;

		// Places the text 90 units along the world z axis from the origin.
		myTextObject.transform.position = new Vector3(0f, 0f, 90.0f);
	}

	/// <summary>
	/// Maps every character to an output string and returns the outputs in the input's order. Going
	/// from the last index down, it first sets nxt_char from the character at i-1. The switch then
	/// picks the output from nxt_char and frst_case, and each branch updates frst_case for the
	/// next, lower index. Example with the two-character input 'ب','ا': at i=1 'ب' sits at i-1, so
	/// nxt_char=1, and frst_case 0 gives "H". At i=0 there is no i-1, so nxt_char=0, and frst_case
	/// 0 gives "J". "HJ" reversed returns "JH".
	/// </summary>
	public string ReplaceChar(string text)
	{
		char[] charArray = text.ToCharArray();
		string tmp_string = String.Empty;
		// Carries state from the character handled in the previous iteration, the one at i+1. It
		// is 0 at the start and after digits, symbols, space and the letters whose cases reset it,
		// and 1 after the letters whose cases set it. The default case leaves it unchanged, so an
		// unlisted character passes on the state of the one before it.
		int frst_case = 0;
		for (int i = charArray.Length - 1; i > -1; i--)
		{
			int nxt_char;
			// nxt_char becomes 0 when i is the first index, or when the character at i-1 is a
			// space, a digit or one of the listed symbols. It is 1 otherwise, which includes every
			// letter and any character not listed. The i-1 < 0 test comes first, so the
			// short-circuit || never reads charArray[-1].
			if ((i - 1) < 0 || 
				charArray[i - 1] == ' '
				|| charArray[i - 1] == '0'
				|| charArray[i - 1] == '1' 
				|| charArray[i - 1] == '2'
				|| charArray[i - 1] == '3'
				|| charArray[i - 1] == '4'
				|| charArray[i - 1] == '5'
				|| charArray[i - 1] == '6'
				|| charArray[i - 1] == '7'
				|| charArray[i - 1] == '8'
				|| charArray[i - 1] == '9'
				|| charArray[i - 1] == '؛'
				|| charArray[i - 1] == '،'
				|| charArray[i - 1] == '_'
				|| charArray[i - 1] == '؟'
				|| charArray[i - 1] == '.'
				|| charArray[i - 1] == '/'
				|| charArray[i - 1] == '-'
				|| charArray[i - 1] == '='
				|| charArray[i - 1] == '!'
				|| charArray[i - 1] == '('
				|| charArray[i - 1] == ')'
				|| charArray[i - 1] == '*'
				|| charArray[i - 1] == '+'
				|| charArray[i - 1] == '%'
				|| charArray[i - 1] == '<'
				|| charArray[i - 1] == '>'
				|| charArray[i - 1] == '^'
				|| charArray[i - 1] == '&'
			)
			{
				nxt_char = 0;
			}
			else
			{
				nxt_char = 1;
			}
			// Every case sets tmp_char, and print logs one trace line per character, so long
			// strings fill the console.
			switch (charArray[i])
			{
				// Digits and symbols emit one character and reset frst_case to 0, so the next
				// visited letter takes its frst_case 0 output.
				case '0':
					tmp_char="0";
					frst_case = 0;
					print("number : 0");
					break;
				case '1':
					tmp_char="1";
					frst_case = 0;
					print("number : 1");
					break;
				case '2':
					tmp_char="2";
					frst_case = 0;
					print("number : 2");
					break;
				case '3':
					tmp_char="3";
					frst_case = 0;
					print("number : 3");
					break;
				case '4':
					tmp_char="4";
					frst_case = 0;
					print("number : 4");
					break;
				case '5':
					tmp_char="5";
					frst_case = 0;
					print("number : 5");
					break;
				case '6':
					tmp_char="6";
					frst_case = 0;
					print("number : 6");
					break;
				case '7':
					tmp_char="7";
					frst_case = 0;
					print("number : 7");
					break;
				case '8':
					tmp_char="8";
					frst_case = 0;
					print("number : 8");
					break;
				case '9':
					tmp_char="9";
					frst_case = 0;
					print("number : 9");
					break;
				case '؛':
					tmp_char=";";
					frst_case = 0;
					print("symbol : ;");
					break;
				case '،':
					tmp_char=",";
					frst_case = 0;
					print("symbol : ,");
					break;
				case '_':
					tmp_char="@";
					frst_case = 0;
					print("symbol : _");
					break;
				case '؟':
					tmp_char="?";
					frst_case = 0;
					print("symbol : ?");
					break;
				case '.':
					tmp_char=".";
					frst_case = 0;
					print("symbol : .");
					break;
				case '/':
					tmp_char="/";
					frst_case = 0;
					print("symbol : /");
					break;
				case '-':
					tmp_char="-";
					frst_case = 0;
					print("symbol : -");
					break;
				case '=':
					tmp_char="=";
					frst_case = 0;
					print("symbol : =");
					break;
				case '!':
					tmp_char="!";
					frst_case = 0;
					print("symbol : !");
					break;
				// The parentheses are swapped: '(' emits ")" and ')' emits "(". A few other
				// symbols, such as '_', '^' and '&', also emit a different character from the one
				// read.
				case '(':
					tmp_char=")";
					frst_case = 0;
					print("symbol : (");
					break;
				case ')':
					tmp_char="(";
					frst_case = 0;
					print("symbol : )");
					break;
				case '*':
					tmp_char="*";
					frst_case = 0;
					print("symbol : *");
					break;
				case '+':
					tmp_char="+";
					frst_case = 0;
					print("symbol : +");
					break;
				case '%':
					tmp_char="%";
					frst_case = 0;
					print("symbol : %");
					break;
				case '<':
					tmp_char="<";
					frst_case = 0;
					print("symbol : <");
					break;
				case '>':
					tmp_char=">";
					frst_case = 0;
					print("symbol : >");
					break;
				case '^':
					tmp_char=":";
					frst_case = 0;
					print("symbol : :");
					break;
				case '&':
					tmp_char="\"";
					frst_case = 0;
					print("symbol : \"");
					break;
				// Letters handled like this one choose among four outputs from the pair
				// (frst_case, nxt_char) and then set frst_case to 1. The next visited character
				// therefore sees frst_case 1.
				case 'ئ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="E";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="G";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="E";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="F";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="E";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="G";
					}
					frst_case=1;
					print("Case -3");
					break;
				// This letter has a single output whatever the flags, and it resets frst_case to
				// 0.
				case 'ء':
					tmp_char="E";
					frst_case=0;
					print("Case -2");
					break;
				// Letters handled like this one look only at frst_case, choosing between two
				// outputs, and ignore nxt_char. They reset frst_case to 0, so the next visited
				// character gets its frst_case 0 output.
				case 'آ':
					if(frst_case==0)
					{
						tmp_char = "A";
					}
					if(frst_case==1)
					{
						tmp_char = "B";
					}
					if(frst_case==2)
					{
						tmp_char = "A";
					}
					frst_case=0;
					print("Case -1");
					break;
				case 'ا':
					if(frst_case==0)
					{
						tmp_char = "H";
					}
					if(frst_case==1)
					{
						tmp_char = "I";
					}
					if(frst_case==2)
					{
						tmp_char = "H";
					}
					frst_case=0;
					print("Case 1");
					break;
				// Uses the same two-flag scheme as the first letter case, with its own four
				// outputs; most of the letter cases below repeat it.
				case 'ب':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="J";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="M";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="K";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="L";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="J";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="M";
					}
					frst_case=1;
					print("Case 2");
					break;
				case 'پ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="N";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Q";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="O";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="P";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="N";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Q";
					}
					frst_case=1;
					print("Case 3");
					break;
				case 'ت':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="R";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="U";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="S";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="T";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="R";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="U";
					}
					frst_case=1;
					print("Case 4");
					break;
				case 'ث':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="V";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Y";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="W";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="X";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="V";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Y";
					}
					frst_case=1;
					print("Case 5");
					break;
				case 'ج':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="Z";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="]";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="[";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="\\";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="Z";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="]";
					}
					frst_case=1;
					print("Case 6");
					break;
				case 'چ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="^";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="a";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="_";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="`";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="^";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="a";
					}
					frst_case=1;
					print("Case 7");
					break;
				case 'ح':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="b";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="e";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="c";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="d";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="b";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="e";
					}
					frst_case=1;
					print("Case 8");
					break;
				case 'خ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="f";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="i";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="g";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="h";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="f";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="i";
					}
					frst_case=1;
					print("Case 9");
					break;
				// This case and the next four ignore nxt_char like the earlier frst_case-only
				// letters: each chooses by frst_case alone and resets it to 0.
				case 'د':
					if(frst_case==0)
					{
						tmp_char="j";
					}
					if(frst_case==1)
					{
						tmp_char="k";
					}
					if(frst_case==2)
					{
						tmp_char="j";
					}
					frst_case=0;
					print("Case 10");
					break;
				case 'ذ':
					if(frst_case==0)
					{
						tmp_char="l";
					}
					if(frst_case==1)
					{
						tmp_char="m";
					}
					if(frst_case==2)
					{
						tmp_char="l";
					}
					frst_case=0;
					print("Case 11");
					break;
				case 'ر':
					if(frst_case==0)
					{
						tmp_char="n";
					}
					if(frst_case==1)
					{
						tmp_char="o";
					}
					if(frst_case==2)
					{
						tmp_char="n";
					}
					frst_case=0;
					print("Case 12");
					break;
				case 'ز':
					if(frst_case==0)
					{
						tmp_char="p";
					}
					if(frst_case==1)
					{
						tmp_char="q";
					}
					if(frst_case==2)
					{
						tmp_char="p";
					}
					frst_case=0;
					print("Case 13");
					break;
				case 'ژ':
					if(frst_case==0)
					{
						tmp_char="r";
					}
					if(frst_case==1)
					{
						tmp_char="s";
					}
					if(frst_case==2)
					{
						tmp_char="r";
					}
					frst_case=0;
					print("Case 14");
					break;
				// Back to the two-flag scheme: four outputs chosen by (frst_case, nxt_char), after
				// which frst_case is set to 1.
				case 'س':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="t";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="w";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="u";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="v";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="t";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="w";
					}
					frst_case=1;
					print("Case 15");
					break;
				case 'ش':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="x";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="{";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="y";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="z";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="x";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="{";
					}
					frst_case=1;
					print("Case 16");
					break;
				case 'ص':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="|";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="‚";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="}";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="~";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="|";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="‚";
					}
					frst_case=1;
					print("Case 17");
					break;
				case 'ض':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="ƒ";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="†";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="„";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="…";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="ƒ";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="†";
					}
					frst_case=1;
					print("Case 18");
					break;
				case 'ط':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="‡";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Š";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="ˆ";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="‰";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="‡";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Š";
					}
					frst_case=1;
					print("Case 19");
					break;
				case 'ظ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="‹";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Ë";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="Œ";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="Ê";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="‹";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Ë";
					}
					frst_case=1;
					print("Case 20");
					break;
				case 'ع':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="“";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="–";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="”";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="•";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="“";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="–";
					}
					frst_case=1;
					print("Case 21");
					break;
				case 'غ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="—";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="š";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="™";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="—";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="š";
					}
					frst_case=1;
					print("Case 22");
					break;
				case 'ف':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="›";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Î";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="œ";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="Ÿ";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="›";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Î";
					}
					frst_case=1;
					print("Case 23");
					break;
				case 'ق':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="¡";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="¤";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="¢";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="£";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="¡";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="¤";
					}
					frst_case=1;
					print("Case 24");
					break;
				case 'ک':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="¥";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="¨";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="¦";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="§";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="¥";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="¨";
					}
					frst_case=1;
					print("Case 25");
					break;
				case 'گ':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="©";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="¬";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="ª";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="«";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="©";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="¬";
					}
					frst_case=1;
					print("Case 26");
					break;
				case 'ل':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="Ï";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="²";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="®";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="±";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="Ï";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="²";
					}
					frst_case=1;
					print("Case 27");
					break;
				case 'م':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="³";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="¶";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="´";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="µ";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="³";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="¶";
					}
					frst_case=1;
					print("Case 28");
					break;
				case 'ن':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="·";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="º";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="¸";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="¹";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="·";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="º";
					}
					frst_case=1;
					print("Case 29");
					break;
				// Another frst_case-only letter: it picks one of two outputs and resets frst_case
				// to 0, like the earlier group.
				case 'و':
					if(frst_case==0)
					{
						tmp_char="»";
					}
					if(frst_case==1)
					{
						tmp_char="¼";
					}
					if(frst_case==2)
					{
						tmp_char="»";
					}
					frst_case=0;
					print("Case 30");
					break;
				case 'ه':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="½";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="À";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="¾";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="¿";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="½";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="À";
					}
					frst_case=1;
					print("Case 31");
					break;
				// This case and the next one give identical outputs and state changes, so either
				// character in the input produces the same result.
				case 'ی':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="Á";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Ä";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="Â";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="Ã";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="Á";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Ä";
					}
					frst_case=1;
					print("Case 32");
					break;
				case 'ي':
					if(frst_case==0 && nxt_char==0)
					{
						tmp_char="Á";
					}
					if(frst_case==0 && nxt_char==1)
					{
						tmp_char="Ä";
					}
					if(frst_case==1 && nxt_char==0)
					{
						tmp_char="Â";
					}
					if(frst_case==1 && nxt_char==1)
					{
						tmp_char="Ã";
					}
					if(frst_case==2 && nxt_char==0)
					{
						tmp_char="Á";
					}
					if(frst_case==2 && nxt_char==1)
					{
						tmp_char="Ä";
					}
					frst_case=1;
					print("Case 33");
					break;
				// Space emits "#" and resets frst_case to 0. It is also one of the characters that
				// make nxt_char 0 when it sits at i-1.
				case ' ':
					tmp_char="#";
					frst_case=0;
					print("Case 34");
					break;
				// Any unlisted character, such as a Latin letter, is copied unchanged and keeps
				// the current frst_case.
				default:
					tmp_char=charArray[i].ToString();
					print("you are in switch case: Default case");
					break;
			}
			// Outputs are appended in visiting order, which runs back to front relative to the
			// input.
			tmp_string += tmp_char;
		}

		// Restores the input's order. An empty input returns String.Empty, because the loop never
		// runs.
		tmp_string = Reverse (tmp_string);
		return tmp_string;
	}
		
	// Update is called once per frame
	void Update () {

	}
}
