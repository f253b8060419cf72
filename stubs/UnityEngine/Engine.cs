// Stand-in for the Unity engine's player loop: scenes, messages, coroutines, simulated time, input playback and the dump.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public float at; public Action act; public MonoBehaviour owner; public string method; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		static List<Component> pending;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static object pendingLevel;
		static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static string loadedLevelName = "";
		internal static int loadedLevel;
		internal static bool quit;
		internal static int templating;
		public static float step = 1f / 30;
		internal static float time;
		internal static int frame;
		public static TextWriter Output = Console.Out;
		public static Dictionary<string, string> Settings = new Dictionary<string, string>();
		public static Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>();
		// Called once a frame after the input of the frame is set; plugins that read touches hang on here once (a reset keeps them).
		public static event Action InputHook;
		static List<Tuple<float, string[]>> input = new List<Tuple<float, string[]>>();

		public static string Setting(string key, string def = null) { string v; return Settings.TryGetValue(key, out v) ? v : def; }
		public static void Log(string line) { Output.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:F2}] {1}", time, line)); }
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in SafeTypes(a)) if (t.Name == name || t.FullName == name) return t;
			return null;
		}
		static Type[] SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }

		// Everything the last run left is gone: objects, time, input, timers.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) g.DoDestroy();
			objects.Clear(); destroyQueue.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); timers.Clear();
			scenes.Clear(); input.Clear(); Commands.Clear(); pendingOps.Clear();
			pendingLevel = null; pending = null; quit = false; time = 0; frame = 0; loadedLevelName = ""; loadedLevel = 0;
			// Every reset seeds the random numbers with the same value, so each run draws the same
			// sequence; Unity seeds them differently at each start.
			Random.rnd = new System.Random(1);
			Input.Reset(); GUI.Reset(); PlayerPrefs.cache = null;
		}

		// Builds a scene as a loaded level: objects first, then their Awake and OnEnable, as the editor's scene does.
		public static void Build(Action build)
		{
			pending = new List<Component>();
			try { build(); }
			finally
			{
				List<Component> list = pending; pending = null;
				foreach (Component c in list) Added(c);
			}
		}
		public static void LoadLevel(object level) { pendingLevel = level; }
		internal static AsyncOperation LoadLevelAsync(object level) { AsyncOperation op = new AsyncOperation(); pendingOps.Add(op); pendingLevel = level; return op; }
		static void DoLoadLevel(object level)
		{
			int i = level is int ? (int)level : scenes.FindIndex(s => s.Key == (string)level);
			if (i < 0 || i >= scenes.Count) { Log("LoadLevel: no scene " + level); return; }
			Log("LoadLevel " + scenes[i].Key);
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.keep) g.DoDestroy();
			loadedLevel = i; loadedLevelName = scenes[i].Key;
			Build(scenes[i].Value);
			// Waiting operations turn done only once a scene has been built here, at the end of
			// the frame the load was asked in, while Unity loads asynchronously over several
			// frames.
			foreach (AsyncOperation op in pendingOps) op.isDone = true;
			pendingOps.Clear();
		}

		internal static void Added(Component c)
		{
			if (templating > 0) return;
			if (pending != null) { pending.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (awoken.Add(c)) Call(c, "Awake");
			if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "OnEnable");
		}
		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (GameObject o in g.Tree(true).ToArray())
			{
				if (o != g && !o.activeSelf) continue;
				foreach (Component c in o.components.ToArray())
				{
					if (!(c is Behaviour)) continue;
					if (nowActive) { if (pending == null || !pending.Contains(c)) Wake(c); }
					else if (awoken.Contains(c) && ((Behaviour)c).enabled) { Call(c, "OnDisable"); StopAll(c); }
				}
			}
		}
		internal static void Removed(Component c, bool wasActive)
		{
			if (awoken.Contains(c))
			{
				if (wasActive && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			StopAll(c);
		}
		static void StopAll(Component c) { foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true; }

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + ":" + name; MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}
		public static bool Has(object target, string name) { return Find(target.GetType(), name) != null; }
		// Calls a message by name, private ones too; a value is converted to what the callee declares.
		public static object Call(object target, string name, object value = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture) };
			if (args != null && args[0] == null && ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
			try
			{
				object r = m.Invoke(m.IsStatic ? null : target, args);
				// A Start, Awake or OnEnable that returns an enumerator is run as a coroutine
				// here, while Unity lets only Start act as a coroutine.
				if (r is IEnumerator && target is MonoBehaviour && (name == "Start" || name == "Awake" || name == "OnEnable")) return StartCoroutine((MonoBehaviour)target, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static bool Ready(Coroutine co)
		{
			object w = co.waiting;
			if (w is WaitForSeconds) return time >= co.until;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return frame > co.frame;
		}
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.frame >= 0 && !Ready(co)) return;
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					co.frame = -1;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); co.frame = -1; continue; }
				co.waiting = cur; co.frame = frame;
				if (cur is WaitForSeconds) co.until = time + ((WaitForSeconds)cur).t;
				return;
			}
		}

		internal static void Later(float t, Action act, MonoBehaviour owner = null, string method = null)
		{
			timers.Add(new Timer { at = time + t, act = act, owner = owner, method = method });
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed && awoken.Contains(b)).ToArray();
		}

		public static void Frame()
		{
			while (input.Count > 0 && input[0].Item1 <= time + step / 2) { string[] cmd = input[0].Item2; input.RemoveAt(0); Command(cmd); }
			Input.Begin(frame);
			InputHook?.Invoke();
			foreach (MonoBehaviour b in Live()) if (!b.destroyed && started.Add(b)) Call(b, "Start");
			foreach (MonoBehaviour b in Live()) if (!b.destroyed && started.Contains(b)) Call(b, "Update");
			foreach (Timer t in timers.Where(x => x.at <= time + step / 2).ToArray()) { timers.Remove(t); t.act(); }
			foreach (Coroutine co in coroutines.ToArray()) if (co.owner == null || (co.owner && co.owner.gameObject.activeInHierarchy)) Step(co); else co.done = true;
			coroutines.RemoveAll(c => c.done);
			GUI.Frame(Live().Where(b => Has(b, "OnGUI")));
			foreach (Object o in destroyQueue.ToArray()) o.DoDestroy();
			destroyQueue.Clear();
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; DoLoadLevel(l); }
			frame++;
			time = frame * step;
		}

		public static void ReadInput(string file)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2 || w[0].StartsWith("#")) continue;
				input.Add(Tuple.Create(float.Parse(w[0], CultureInfo.InvariantCulture), w.Skip(1).ToArray()));
			}
			input.Sort((a, b) => a.Item1.CompareTo(b.Item1));
		}
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static void Command(string[] w)
		{
			Log("input: " + string.Join(" ", w));
			string[] a = w.Skip(1).ToArray();
			switch (w[0])
			{
				case "tap": Input.Tap(new Vector2(F(a[0]), F(a[1]))); break;
				case "touch":
					GameObject g = GameObject.Find(a[0]);
					if (g == null || Camera.main == null) { Log("touch: no " + a[0]); break; }
					Vector3 p = Camera.main.WorldToScreenPoint(Bounds(g).center);
					Input.Tap(new Vector2(p.x, Screen.height - p.y)); break;
				case "drag": Input.Drag(new Vector2(F(a[0]), F(a[1])), new Vector2(F(a[2]), F(a[3]))); break;
				case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[0], true), a.Length > 1 ? F(a[1]) : 0); break;
				case "type": Input.typed = string.Join(" ", a); break;
				case "gyro": Settings["gyro"] = string.Join(" ", a); break;
				// The user taps a notification while the app is in the background: the phone's side marks the start and tells PersistentObject, then the app loses and regains the focus.
				case "notification":
					Settings["startFromNotification"] = "true";
					GameObject ps = GameObject.Find("PersistentObject");
					if (ps != null) ps.SendMessage("StartFromNotification", "");
					foreach (bool focus in new[] { false, true }) foreach (GameObject o in objects.ToArray()) if (o.activeInHierarchy) o.SendMessage("OnApplicationFocus", focus);
					break;
				// The user leaves the app for the phone's settings, changes there the settings named (KEY=VALUE), and comes back: the app loses and regains the focus.
				case "resume":
					foreach (string kv in a) Settings[kv.Substring(0, kv.IndexOf('='))] = kv.Substring(kv.IndexOf('=') + 1);
					foreach (bool focus in new[] { false, true }) foreach (GameObject o in objects.ToArray()) if (o.activeInHierarchy) o.SendMessage("OnApplicationFocus", focus);
					break;
				case "dump": Dump(); break;
				case "quit": quit = true; break;
				default:
					Action<string[]> act;
					if (Commands.TryGetValue(w[0], out act)) act(a); else Log("unknown input " + w[0]);
					break;
			}
		}
		internal static Bounds Bounds(GameObject g)
		{
			Collider c = g.GetComponent<Collider>();
			if (c != null) return c.bounds;
			return new Bounds(g.transform.position, Vector3.zero);
		}

		// Runs frames until the simulated time is up or the app quits.
		public static void Run(float seconds)
		{
			while (!quit && time < seconds - step / 2) Frame();
		}

		public static void Dump()
		{
			Output.WriteLine("== dump at " + time.ToString("F2", CultureInfo.InvariantCulture) + "s, scene " + loadedLevelName);
			foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToArray()) Dump(g, "");
			Output.WriteLine("== draw list");
			foreach (string d in GUI.lastDraw) Output.WriteLine("  " + d);
		}
		static void Dump(GameObject g, string indent)
		{
			Transform t = g.transform;
			string comps = string.Join(", ", g.components.Where(c => !(c is Transform)).Select(c => { string d = c.Describe(); return c.GetType().Name + (d == null ? "" : " [" + d + "]"); }));
			Vector3 e = t.localEulerAngles;
			Output.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " pos" + t.localPosition + " scale" + t.localScale + (e == Vector3.zero ? "" : " rot" + e) + (comps.Length > 0 ? ": " + comps : ""));
			foreach (Transform c in t.children.ToArray()) Dump(c.gameObject, indent + "  ");
		}

		// A copy of a tree with its components' fields; references inside the tree point at the copy.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			GameObject copy = Copy(original, null, map, made);
			copy.name = original.name + "(Clone)";
			foreach (Component c in made)
				for (Type ty = c.GetType(); ty != typeof(Component) && ty != null; ty = ty.BaseType)
					foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c), m;
						// Only fields that hold an object of the tree directly are redirected to
						// the copy; one held inside a list or array still points at the original,
						// where Unity's Instantiate redirects it too.
						if (v != null && map.TryGetValue(v, out m)) f.SetValue(c, m);
					}
			foreach (Component c in made) Added(c);
			return copy;
		}
		static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(o.name) { tag = o.tag, layer = o.layer };
			g.activeSelfField = o.activeSelfField;
			map[o] = g; map[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition; g.transform.localRotation = o.transform.localRotation; g.transform.localScale = o.transform.localScale;
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (Component c in o.components)
			{
				if (c is Transform || c.destroyed) continue;
				// Every instance field is copied, private unserialized ones too, and a list, array
				// or other object a field holds is shared with the original; Unity's Instantiate
				// copies only serialized fields and gives the copy its own lists and arrays.
				Component n = (Component)Activator.CreateInstance(c.GetType());
				for (Type ty = c.GetType(); ty != typeof(Component) && ty != null; ty = ty.BaseType)
					foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(n, f.GetValue(c));
				n.gameObject = g; g.components.Add(n); map[c] = n; made.Add(n);
			}
			foreach (Transform ch in o.transform.children) Copy(ch.gameObject, g.transform, map, made);
			return g;
		}
	}
}
