// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId = 1;
		int id = nextId++;
		string _name;
		internal bool destroyed, keep;
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) && Dead(b) || ReferenceEquals(a, b) && !Dead(a); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static void Destroy(Object o) { if (!Dead(o)) Engine.destroyQueue.Add(o); }
		public static void Destroy(Object o, float t) { if (!Dead(o)) Engine.Later(t, () => Destroy(o)); }
		public static void DestroyImmediate(Object o) { if (!Dead(o)) o.DoDestroy(); }
		internal virtual void DoDestroy() { destroyed = true; }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static Object Instantiate(Object original)
		{
			if (original is Component c) return Engine.Clone(c.gameObject).GetComponent(c.GetType());
			if (original is GameObject g) return Engine.Clone(g);
			Object copy = (Object)original.MemberwiseClone(); copy.id = nextId++; copy.name = original.name + "(Clone)";
			return copy;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		// The array is of the asked type, so callers may cast it to T[].
		public static Object[] FindObjectsOfType(Type t)
		{
			// Only components are searched, so asking for GameObject finds nothing; Unity's
			// FindObjectsOfType<GameObject>() returns the active game objects.
			Object[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && c).ToArray();
			Object[] r = (Object[])Array.CreateInstance(t, found.Length);
			found.CopyTo(r, 0);
			return r;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public partial class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (Engine.templating == 0) Engine.objects.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name) { foreach (Type t in types) AddComponent(t); }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}
		void Attach(Component c) { c.gameObject = this; c.name = null; components.Add(c); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		internal IEnumerable<GameObject> Tree(bool inactive)
		{
			if (!inactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in transform.children.ToArray()) foreach (GameObject g in ch.gameObject.Tree(inactive)) yield return g;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.GetComponents(t)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t).FirstOrDefault(); }
		/// <summary>
		/// The options are ignored, so nothing is reported when no component has the method; in
		/// Unity, RequireReceiver logs an error in that case.
		/// </summary>
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, method, value);
		}
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform; int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!path.StartsWith("/") || t.parent == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
			g.AddComponent<MeshRenderer>();
			Vector3 size = type == PrimitiveType.Plane ? new Vector3(10, 0, 10) : type == PrimitiveType.Quad ? new Vector3(1, 1, 0) : type == PrimitiveType.Capsule ? new Vector3(1, 2, 1) : Vector3.one;
			// A sphere or capsule gets a BoxCollider here, while Unity gives it a SphereCollider
			// or CapsuleCollider.
			if (type != PrimitiveType.Quad && type != PrimitiveType.Plane) g.AddComponent<BoxCollider>().size = size;
			else g.AddComponent<MeshCollider>().size = size;
			return g;
		}
		internal override void DoDestroy()
		{
			if (destroyed) return;
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DoDestroy();
			bool was = activeInHierarchy;
			foreach (Component c in components.ToArray()) Engine.Removed(c, was);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			Engine.objects.Remove(this);
		}
	}

	public partial class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject?.name; } set { if (gameObject != null && value != null) gameObject.name = value; } }
		public Transform transform { get { return gameObject?.transform; } }
		/// <summary>
		/// Any string is accepted here, while Unity throws when it is given a tag that is not
		/// defined.
		/// </summary>
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return gameObject.GetComponentsInChildren(t, includeInactive); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(method, value, options); }
		internal override void DoDestroy()
		{
			if (destroyed) return;
			if (this is Transform) { gameObject.DoDestroy(); return; }
			Engine.Removed(this, gameObject.activeInHierarchy);
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && Engine.awoken.Contains(this)) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float t; public WaitForSeconds(float seconds) { t = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waiting;
		internal int frame = -1;
		internal float until;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		/// <summary>
		/// Progress is only 0 or 1 here, and allowSceneActivation has no effect. In Unity, progress
		/// moves in steps and holds at 0.9 while activation is off.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public bool allowSceneActivation = true;
	}

	public partial class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Call(this, method)); }
		public Coroutine StartCoroutine(string method, object value) { return StartCoroutine((IEnumerator)Engine.Call(this, method, value)); }
		public void StopCoroutine(IEnumerator routine) { Engine.coroutines.ForEach(c => { if (c.owner == this && c.stack.Contains(routine)) c.done = true; }); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string method) { Engine.coroutines.ForEach(c => { if (c.owner == this && c.stack.Any(e => e.GetType().Name.Contains("<" + method + ">"))) c.done = true; }); }
		public void StopAllCoroutines() { Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }
		public void Invoke(string method, float time) { Engine.Later(time, () => { if (this) Engine.Call(this, method); }, this); }
		public void InvokeRepeating(string method, float time, float rate)
		{
			Action a = null;
			a = () => { if (!this) return; Engine.Call(this, method); Engine.Later(rate, a, this, method); };
			Engine.Later(time, a, this, method);
		}
		public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string method) { Engine.timers.RemoveAll(t => t.owner == this && t.method == method); }
		public bool IsInvoking(string method) { return Engine.timers.Any(t => t.owner == this && t.method == method); }
	}

	[AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// This constructor discards its type argument, so the stub never adds the required component
	/// the way Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.All)] public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
	/// <summary>
	/// The bounds passed here are thrown away, while Unity's RangeAttribute keeps them as its min
	/// and max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	/// <summary>
	/// The text passed here is thrown away, while Unity's TooltipAttribute keeps it in its tooltip
	/// field.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }
}
