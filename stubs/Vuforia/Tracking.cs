// Stand-in for the AR SDK's image tracking: datasets read from their xml, one ImageTarget object a target, and the camera
// seeing or losing a page played from the input lines "found NAME" and "lost NAME".
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
	public static class VuforiaUnity { public enum StorageType { STORAGE_ABSOLUTE } }
	public static class VuforiaRuntimeUtilities { public static bool IsVuforiaEnabled() { return true; } }

	public class TrackerManager
	{
		public static readonly TrackerManager Instance = new TrackerManager();
		ObjectTracker tracker = new ObjectTracker();
		StateManager state = new StateManager();
		public T GetTracker<T>() where T : class { return tracker as T; }
		public StateManager GetStateManager() { return state; }
	}

	public class StateManager
	{
		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours() { return Object.FindObjectsOfType<TrackableBehaviour>(); }
	}

	public class ObjectTracker
	{
		public DataSet CreateDataSet() { return new DataSet(); }
		// Each target of the dataset becomes an object carrying its ImageTargetBehaviour.
		public void ActivateDataSet(DataSet d)
		{
			foreach (KeyValuePair<string, Vector2> t in d.targets)
			{
				ImageTargetBehaviour b = new GameObject("ImageTarget").AddComponent<ImageTargetBehaviour>();
				b.TrackableName = t.Key; b.size = t.Value;
			}
		}
	}

	public class DataSet
	{
		internal List<KeyValuePair<string, Vector2>> targets = new List<KeyValuePair<string, Vector2>>();
		// A dataset is an xml listing <ImageTarget name="..." size="W H"/> with its .dat beside it.
		public bool Load(string path, VuforiaUnity.StorageType type)
		{
			if (!File.Exists(path) || !File.Exists(Path.ChangeExtension(path, ".dat"))) return false;
			try
			{
				targets = XDocument.Load(path).Root.Descendants("ImageTarget").Select(e =>
				{
					float[] s = ((string)e.Attribute("size")).Split(' ').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
					return new KeyValuePair<string, Vector2>((string)e.Attribute("name"), new Vector2(s[0], s[1]));
				}).ToList();
			}
			catch (System.Exception) { targets.Clear(); }
			return targets.Count > 0;
		}
	}

	public interface ITrackableEventHandler { void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus); }

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, TRACKED }
		public string TrackableName;
		public Status CurrentStatus { get; private set; }
		List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public void RegisterTrackableEventHandler(ITrackableEventHandler h) { handlers.Add(h); }

		// The input lines "found NAME" and "lost NAME": the camera sees or loses the page of that target.
		public static void AddCommands()
		{
			Engine.Commands["found"] = a => Set(a[0], Status.TRACKED);
			Engine.Commands["lost"] = a => Set(a[0], Status.NOT_FOUND);
		}
		public static void Set(string name, Status s)
		{
			TrackableBehaviour[] ts = FindObjectsOfType<TrackableBehaviour>().Where(t => t.TrackableName == name).ToArray();
			if (ts.Length == 0) Debug.Log("no target " + name);
			foreach (TrackableBehaviour t in ts)
			{
				Status was = t.CurrentStatus;
				if (was == s) continue;
				t.CurrentStatus = s;
				t.Update();
				foreach (ITrackableEventHandler h in t.handlers.ToArray()) h.OnTrackableStateChanged(was, s);
			}
		}
		// A tracked page stands 400 units in front of the camera, its y axis pointing back at the camera.
		void Update()
		{
			Camera c = Camera.main;
			if (CurrentStatus != Status.TRACKED || c == null) return;
			transform.position = c.transform.position + c.transform.forward * 400;
			transform.rotation = c.transform.rotation * Quaternion.Euler(-90, 0, 0);
		}
		internal override string Describe() { return TrackableName + " " + CurrentStatus; }
	}

	public class ImageTargetBehaviour : TrackableBehaviour
	{
		internal Vector2 size;
		public Vector2 GetSize() { return size; }
	}
}
