// Stands in for the PersianRenderer plugin: joins Persian/Arabic letters into their presentation forms and puts the text in visual order for a left-to-right renderer.
using System;
using System.Collections.Generic;
using System.Text;

public static class PersianRenderer {

	public enum NumberMode { WesternNumbers, PersianNumbers, ArabicNumbers }

	// Alef after lam: the alef, then the isolated and final lam-alef.
	const string lamAlef = "آﻵﻶأﻷﻸإﻹﻺاﻻﻼ";
	static Dictionary<char, string> forms = new Dictionary<char, string> ();

	static PersianRenderer () {
		// Each letter, then its isolated and final forms, then (letters that also join the next one) initial and medial.
		foreach (string t in ("آﺁﺂ أﺃﺄ ؤﺅﺆ إﺇﺈ ئﺉﺊﺋﺌ اﺍﺎ بﺏﺐﺑﺒ ةﺓﺔ تﺕﺖﺗﺘ ثﺙﺚﺛﺜ جﺝﺞﺟﺠ حﺡﺢﺣﺤ خﺥﺦﺧﺨ دﺩﺪ ذﺫﺬ رﺭﺮ زﺯﺰ سﺱﺲﺳﺴ شﺵﺶﺷﺸ صﺹﺺﺻﺼ " +
			"ضﺽﺾﺿﻀ طﻁﻂﻃﻄ ظﻅﻆﻇﻈ عﻉﻊﻋﻌ غﻍﻎﻏﻐ فﻑﻒﻓﻔ قﻕﻖﻗﻘ كﻙﻚﻛﻜ لﻝﻞﻟﻠ مﻡﻢﻣﻤ نﻥﻦﻧﻨ هﻩﻪﻫﻬ وﻭﻮ ىﻯﻰ يﻱﻲﻳﻴ پﭖﭗﭘﭙ چﭺﭻﭼﭽ ژﮊﮋ کﮎﮏﮐﮑ گﮒﮓﮔﮕ یﯼﯽﯾﯿ").Split (' '))
			forms [t [0]] = t.Substring (1);
	}

	public static string RenderStr (string text, NumberMode mode = NumberMode.WesternNumbers) {
		return Visual (Shape (Digits (text, mode)));
	}

	public static string RenderStrForTextMesh (string text, NumberMode mode) {
		return string.Join ("\n", Array.ConvertAll (text.Split ('\n'), line => RenderStr (line, mode)));
	}

	static string Digits (string s, NumberMode mode) {
		char zero = mode == NumberMode.PersianNumbers ? '\u06F0' : mode == NumberMode.ArabicNumbers ? '\u0660' : '0';
		char[] c = s.ToCharArray ();
		for (int i = 0; i < c.Length; i++) {
			if (c [i] >= '0' && c [i] <= '9') c [i] = (char)(zero + c [i] - '0');
			else if (c [i] >= '\u06F0' && c [i] <= '\u06F9') c [i] = (char)(zero + c [i] - '\u06F0');
			else if (c [i] >= '\u0660' && c [i] <= '\u0669') c [i] = (char)(zero + c [i] - '\u0660');
		}
		return new string (c);
	}

	static string Shape (string s) {
		StringBuilder b = new StringBuilder ();
		for (int i = 0; i < s.Length; i++) {
			string f;
			if (!forms.TryGetValue (s [i], out f)) {
				b.Append (s [i]);
				continue;
			}
			int p = Letter (s, i, -1), n = Letter (s, i, 1);
			bool joinPrev = p >= 0 && forms [s [p]].Length == 4, joinNext = n >= 0 && f.Length == 4;
			int a = i + 1 < s.Length ? lamAlef.IndexOf (s [i + 1]) : -1;
			if (s [i] == '\u0644' && a >= 0 && a % 3 == 0) {
				b.Append (lamAlef [a + (joinPrev ? 2 : 1)]);
				i++;
			} else
				b.Append (f [joinPrev ? (joinNext ? 3 : 1) : (joinNext ? 2 : 0)]);
		}
		return b.ToString ();
	}

	// The nearest letter before (d = -1) or after (d = 1) position i, passing over vowel marks; -1 if none.
	static int Letter (string s, int i, int d) {
		int j = i + d;
		while (j >= 0 && j < s.Length && Mark (s [j]))
			j += d;
		return j >= 0 && j < s.Length && forms.ContainsKey (s [j]) ? j : -1;
	}

	// Reversed, but a letter keeps its vowel marks after it, and runs of left-to-right letters and digits (with what lies
	// between them) keep their order; brackets are mirrored.
	static string Visual (string s) {
		StringBuilder b = new StringBuilder ();
		for (int i = s.Length - 1; i >= 0; i--) {
			int j = i, m = "()[]{}<>\u00AB\u00BB".IndexOf (s [i]);
			if (Mark (s [i]))
				while (j > 0 && Mark (s [j])) j--;
			else if (Ltr (s [i]))
				for (int k = i - 1; k >= 0 && !Rtl (s [k]); k--)
					if (Ltr (s [k])) j = k;
			if (m >= 0) b.Append (")(][}{><\u00BB\u00AB" [m]);
			else b.Append (s, j, i - j + 1);
			i = j;
		}
		return b.ToString ();
	}

	static bool Mark (char c) {
		return c >= '\u064B' && c <= '\u065F' || c == '\u0670';
	}

	static bool Ltr (char c) {
		return char.IsDigit (c) || char.IsLetter (c) && c < '\u0590';
	}

	static bool Rtl (char c) {
		return !char.IsDigit (c) && (c >= '\u0590' && c <= '\u08FF' || c >= '\uFB1D' && c <= '\uFEFC');
	}
}
