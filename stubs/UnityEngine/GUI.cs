// Stand-in for the Unity engine's immediate-mode GUI: every call goes into the frame's draw list; a tap presses the button under it or gives the text field under it the keyboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public FontStyle fontStyle;
		public GUIStyle() { }
		/// <summary>
		/// Only normal, fontSize, font, alignment, wordWrap and richText are copied; hover, active
		/// and fontStyle keep their defaults, while Unity's copy constructor copies the whole
		/// style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			fontSize = other.fontSize; font = other.font; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
		}
		/// <summary>
		/// The name is ignored and a blank style comes back, where Unity looks the name up among
		/// the current skin's styles.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textArea = new GUIStyle(), textField = new GUIStyle(), verticalScrollbar = new GUIStyle();
	}
	public class GUIContent
	{
		public string text; public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUILayoutOption { internal float w = -1, h = -1; }

	public static class GUI
	{
		class Draw { public int depth; public string line; }
		static List<Draw> draws = new List<Draw>();
		internal static List<string> lastDraw = new List<string>();
		static Stack<Vector2> groups = new Stack<Vector2>();
		static Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>();
		static bool used;
		static Rect? focus;
		static GUISkin defaultSkin = new GUISkin { name = "default" };
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static Color color = Color.white;
		public static GUISkin skin = defaultSkin;
		public static bool changed, enabled = true;
		internal static void Reset() { lastDraw = new List<string>(); depths.Clear(); skin = defaultSkin; focus = null; }

		// One OnGUI pass a frame: the front script (lowest depth of the last frame) sees the tap first.
		internal static void Frame(IEnumerable<MonoBehaviour> scripts)
		{
			draws.Clear(); used = false;
			foreach (MonoBehaviour b in scripts.OrderBy(s => depths.ContainsKey(s) ? depths[s] : 0).ToArray())
			{
				if (b.destroyed) continue;
				matrix = Matrix4x4.identity; depth = 0; color = Color.white; enabled = true; changed = false; groups.Clear(); layout.Clear();
				Engine.Call(b, "OnGUI");
				depths[b] = depth;
			}
			lastDraw = draws.OrderByDescending(d => d.depth).Select(d => d.line).ToList();
		}
		static Rect Screen(Rect r)
		{
			Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
		}
		static string Name(Texture t) { return t == null ? "null" : t.name; }
		static Rect Record(string kind, Rect r, string what)
		{
			Rect s = Screen(r);
			draws.Add(new Draw { depth = depth, line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:F0},{2:F0},{3:F0},{4:F0}) {5}", kind, s.x, s.y, s.width, s.height, what) });
			return s;
		}
		static bool Pressed(Rect s)
		{
			Vector2? tap = Input.GuiTap;
			if (used || !enabled || tap == null || !s.Contains(tap.Value)) return false;
			used = true;
			return true;
		}
		public static bool Button(Rect r, string text) { return Pressed(Record("Button", r, "\"" + text + "\"")); }
		/// <summary>
		/// The style is ignored, so it changes neither the recorded line nor the area a tap must
		/// hit.
		/// </summary>
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button(Rect r, Texture image) { return Pressed(Record("Button", r, Name(image))); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, image); }
		public static bool Button(Rect r, GUIContent c) { return c.image != null ? Button(r, c.image) : Button(r, c.text); }
		public static bool Button(Rect r, GUIContent c, GUIStyle style) { return Button(r, c); }
		public static void DrawTexture(Rect r, Texture image) { Record("DrawTexture", r, Name(image) + (color != Color.white ? " " + color : "")); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, "\"" + text + "\" " + Name(style.normal.background)); }
		public static void Label(Rect r, string text) { Record("Label", r, "\"" + text + "\""); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void Label(Rect r, Texture image) { Record("Label", r, Name(image)); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Label(r, image); }
		public static void Label(Rect r, GUIContent c) { if (c.image != null) Label(r, c.image); else Label(r, c.text); }
		public static void Box(Rect r, string text) { Record("Box", r, "\"" + text + "\""); }
		public static void Box(Rect r, Texture image) { Record("Box", r, Name(image)); }
		// A tap on a text field gives it the keyboard: what the Player types goes to the field last tapped
		// (while none has been tapped, to the first one drawn after the typing).
		internal static string Field(string kind, Rect r, string text)
		{
			Rect s = Screen(r);
			if (Pressed(s)) focus = s;
			if (Input.typed != null && (focus == null || focus.Equals(s))) { text = Input.typed; Input.typed = null; changed = true; }
			Record(kind, r, "\"" + text + "\"");
			return text;
		}
		public static string TextArea(Rect r, string text) { return Field("TextArea", r, text); }
		public static string TextArea(Rect r, string text, GUIStyle style) { return TextArea(r, text); }
		/// <summary>
		/// The maximum length is ignored, so typed text of any length goes in, where Unity cuts it
		/// to the maximum.
		/// </summary>
		public static string TextArea(Rect r, string text, int max) { return TextArea(r, text); }
		public static string TextArea(Rect r, string text, int max, GUIStyle style) { return TextArea(r, text); }
		public static string TextField(Rect r, string text) { return Field("TextField", r, text); }
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text); }
		public static string TextField(Rect r, string text, int max) { return TextField(r, text); }
		public static string TextField(Rect r, string text, int max, GUIStyle style) { return TextField(r, text); }
		public static float VerticalScrollbar(Rect r, float value, float size, float top, float bottom)
		{
			Rect s = Record("VerticalScrollbar", r, value.ToString("F1", CultureInfo.InvariantCulture));
			Vector2? tap = Input.GuiTap;
			// Unlike a button, the bar still takes a tap while GUI.enabled is false, and the thumb
			// size plays no part in the value, where Unity leaves a disabled scrollbar alone.
			if (!used && tap != null && s.Contains(tap.Value)) { used = changed = true; return top + (bottom - top) * (tap.Value.y - s.y) / s.height; }
			return value;
		}
		public static void BeginGroup(Rect r) { Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero; groups.Push(new Vector2(o.x + r.x, o.y + r.y)); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

		// GUILayout: rows placed one under the other (or side by side in a horizontal), 40 points high unless told.
		internal class Area { public Rect r; public bool horizontal; public float x, y; }
		internal static Stack<Area> layout = new Stack<Area>();
		internal static Rect Next(GUILayoutOption[] o)
		{
			if (layout.Count == 0) layout.Push(new Area { r = new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height) });
			Area a = layout.Peek();
			float w = o.Select(x => x.w).Where(x => x >= 0).DefaultIfEmpty(a.horizontal ? 100 : a.r.width).First(), h = o.Select(x => x.h).Where(x => x >= 0).DefaultIfEmpty(40).First();
			Rect r = new Rect(a.r.x + a.x, a.r.y + a.y, w, h);
			if (a.horizontal) a.x += w; else a.y += h;
			return r;
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// The width given becomes the row's exact width rather than an upper bound as in Unity,
		/// and MaxHeight likewise gives the exact height.
		/// </summary>
		public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption { w = w }; }
		public static GUILayoutOption MaxHeight(float h) { return new GUILayoutOption { h = h }; }
		public static void BeginArea(Rect r) { GUI.layout.Push(new GUI.Area { r = r }); }
		public static void EndArea() { if (GUI.layout.Count > 0) GUI.layout.Pop(); }
		static void Begin(bool horizontal)
		{
			Rect r = GUI.Next(new GUILayoutOption[0]);
			GUI.Area outer = GUI.layout.Peek();
			if (outer.horizontal) outer.x -= r.width; else outer.y -= r.height;
			GUI.layout.Push(new GUI.Area { r = new Rect(r.x, r.y, outer.r.width, 0), horizontal = horizontal });
		}
		static void End()
		{
			GUI.Area inner = GUI.layout.Pop();
			GUI.Area outer = GUI.layout.Peek();
			float used = inner.horizontal ? 40 : inner.y;
			if (outer.horizontal) outer.x += inner.x; else outer.y += Math.Max(used, 0);
		}
		public static void BeginHorizontal(params GUILayoutOption[] o) { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void BeginVertical(params GUILayoutOption[] o) { Begin(false); }
		public static void EndVertical() { End(); }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(GUI.Next(o), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(GUI.Next(o), text); }
		public static string TextArea(string text, params GUILayoutOption[] o) { return GUI.Field("TextArea", GUI.Next(o), text); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) { return TextArea(text, o); }
		public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] o) { return GUI.VerticalScrollbar(GUI.Next(o), value, 0, top, bottom); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Matrix4x4 t = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = t * GUI.matrix;
		}
	}

	// Old screen-space text and picture components; the dump shows what they hold.
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		internal override string Describe() { return "\"" + text + "\""; }
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
		internal override string Describe() { return texture == null ? null : texture.name; }
	}
}
