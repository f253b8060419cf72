// Stand-in for the Unity engine's built-in components: renderers, meshes, colliders, cameras, audio sources, text meshes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component
	{
		// One line of state for the dump; null for nothing to say.
		internal virtual string Describe() { return null; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		/// <summary>
		/// Every normal is left zero. Unity computes the normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = vertices.Aggregate(Vector3.Min), hi = vertices.Aggregate(Vector3.Max);
			bounds = new Bounds((lo + hi) / 2, hi - lo);
		}
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh, sharedMesh;
		internal override string Describe() { return mesh == null ? null : "mesh " + mesh.name; }
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material _material;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		// Read, it is this renderer's own copy of the assigned material (made on the first read), as in Unity.
		public Material material { get { if (_material == null || _material.owner != this) _material = new Material(_material ?? new Material(Shader.Find("Diffuse"))) { owner = this }; return _material; } set { _material = value; } }
		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		/// <summary>
		/// There is always one material here, and setting keeps only the first. Unity keeps every
		/// material slot.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public bool castShadows, receiveShadows;
		/// <summary>
		/// Unity takes the bounds from what the renderer draws. Here they come from the collider,
		/// or else from a box the size of the object's scale at its position.
		/// </summary>
		public Bounds bounds { get { Collider c = GetComponent<Collider>(); return c != null ? c.bounds : new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// This only checks that the renderer is enabled and active. In Unity it means some camera
		/// sees the object.
		/// </summary>
		public bool isVisible { get { return _enabled && gameObject.activeInHierarchy; } }
		internal override string Describe()
		{
			if (_material == null) return _enabled ? null : "off";
			return (_enabled ? "" : "off ") + _material.Describe();
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3>();
		public float startWidth, endWidth;
		public void SetVertexCount(int n) { while (points.Count < n) points.Add(Vector3.zero); if (points.Count > n) points.RemoveRange(n, points.Count - n); }
		public void SetPosition(int i, Vector3 p) { points[i] = p; }
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
		internal override string Describe() { return points.Count + " points " + string.Join(" ", points); }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;
		internal override string Describe() { return enabled ? null : "off"; }
		// The world bounds: the box (or the mesh's) moved, turned and scaled by the transform.
		public virtual Bounds bounds
		{
			get
			{
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(corner);
					lo = Vector3.Min(lo, w); hi = Vector3.Max(hi, w);
				}
				return new Bounds((lo + hi) / 2, hi - lo);
			}
		}
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1, lineSpacing = 1, offsetZ;
		public Color color = Color.white;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public bool richText = true;
		internal override string Describe() { return "\"" + text + "\"" + (font == null ? "" : " font " + font.name) + " color " + color; }
	}
	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public class AudioSource : Behaviour
	{
		float started = -1, pausedAt = -1;
		public AudioClip clip;
		public float volume = 1, pitch = 1, maxDistance = 500, minDistance = 1;
		public bool loop, mute, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		// Playing follows simulated time: a clip ends after its length unless it loops.
		public bool isPlaying { get { return started >= 0 && pausedAt < 0 && Engine.time >= started && (loop || clip == null || Engine.time - started < clip.length); } }
		public float time
		{
			get
			{
				if (started < 0 || clip == null) return 0;
				float t = (pausedAt >= 0 ? pausedAt : Math.Max(Engine.time, started)) - started;
				return loop && clip.length > 0 ? t % clip.length : Math.Min(t, clip.length);
			}
			// Seeking a stopped source leaves it paused there, as Unity does not start it.
			set { if (started < 0) pausedAt = Engine.time; float now = pausedAt >= 0 ? pausedAt : Engine.time; started = now - value; }
		}
		public int timeSamples { get { return clip == null ? 0 : (int)(time * clip.frequency); } set { if (clip != null) time = (float)value / clip.frequency; } }
		public void Play() { Play(0); }
		public void Play(ulong delaySamples)
		{
			float delay = clip == null || clip.frequency == 0 ? 0 : (float)delaySamples / clip.frequency;
			if (pausedAt >= 0 && delaySamples == 0) { UnPause(); return; }
			started = Engine.time + delay; pausedAt = -1;
		}
		/// <summary>
		/// Unity plays the given clip on top without changing clip. Here it is used only when no
		/// clip is set, and the source plays from the start.
		/// </summary>
		public void PlayOneShot(AudioClip c) { clip = clip ?? c; Play(); }
		public void Pause() { if (started >= 0 && pausedAt < 0) pausedAt = Math.Max(Engine.time, started); }
		public void UnPause() { if (pausedAt >= 0) { started += Engine.time - pausedAt; pausedAt = -1; } }
		public void Stop() { started = -1; pausedAt = -1; }
		internal override string Describe() { return (clip == null ? "no clip" : "clip " + clip.name) + (isPlaying ? " playing" : pausedAt >= 0 ? " paused" : "") + (loop ? " loop" : ""); }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// This only sets the flag. Unity plays the default clip and returns false when there is
		/// none.
		/// </summary>
		public bool Play() { playing = true; return true; }
		public void Stop() { playing = false; }
		internal override string Describe() { return (playing ? "playing" : "stopped") + " " + wrapMode; }
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }
	public class Rigidbody : Component { public bool useGravity = true, isKinematic; }
}
