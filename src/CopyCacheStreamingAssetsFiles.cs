/*
 * Copies bundled read-only files from the StreamingAssets subfolders A and B into writable
 * persistent storage. Start works out the source folders for each platform and the two
 * destinations, and stores them in static fields. The static CopyCaches reads those fields, so it
 * must run only after some instance's Start has executed. Files from folder A go straight into
 * persistentDataPath, and files from B go into a CacheJasonContent subfolder that is created when
 * needed. Files already at the destination are skipped, so repeated calls copy only what is
 * missing.
 */
using UnityEngine;
using System.IO;


public class CopyCacheStreamingAssetsFiles : MonoBehaviour {
	
	/// <summary>
	/// These fields are static so that CopyCaches, which has no instance, can read the paths Start
	/// fills in; they stay null until Start runs.
	/// </summary>
	static string StreamingAssetsDir_A;
	static string StreamingAssetsDir_B;
	static string desPath_A;
	static string desPath_B;
	
	void Start() {
		if (Application.platform == RuntimePlatform.Android ) {
			StreamingAssetsDir_A = "jar:file://" + Application.dataPath + "!/assets/A";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			StreamingAssetsDir_A = Application.dataPath + "/Raw" + Path.DirectorySeparatorChar + "A";
		} else {
			StreamingAssetsDir_A = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "A";
		}

		if (Application.platform == RuntimePlatform.Android ) {
			StreamingAssetsDir_B = "jar:file://" + Application.dataPath + "!/assets/B";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			StreamingAssetsDir_B = Application.dataPath + "/Raw" + Path.DirectorySeparatorChar + "B";
		} else {
			StreamingAssetsDir_B = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "B";
		}
		
		desPath_A = Application.persistentDataPath;
		desPath_B = Application.persistentDataPath + Path.DirectorySeparatorChar + "CacheJasonContent";
	}
	
	public static void CopyCaches() {
		UnityEngine.Debug.Log ("//////////////////  inside CopyCaches \\\\\\\\\\\\\\\\\\\\");
		if ( ! Directory.Exists(StreamingAssetsDir_A) ) {
			UnityEngine.Debug.Log ("StreamingAssetsDir_A Does Not Exist: "+StreamingAssetsDir_A);
		}
		else {
			string[] fileEntries = Directory.GetFiles(StreamingAssetsDir_A);
			foreach(string filename in fileEntries) {
				FileInfo fileInfo = new FileInfo(filename);
				string name = fileInfo.Name;
				// Existing targets are skipped because File.Copy without overwrite throws when the
				// destination file already exists.
				if ( ! File.Exists(desPath_A + Path.DirectorySeparatorChar + name) ) {
					File.Copy(StreamingAssetsDir_A + Path.DirectorySeparatorChar + name, desPath_A + Path.DirectorySeparatorChar + name);
				}
			}
		}
		
		if ( ! Directory.Exists(StreamingAssetsDir_B) ) {
			UnityEngine.Debug.Log ("StreamingAssetsDir_B Does Not Exist: "+StreamingAssetsDir_B);
		}
		else {
			string[] fileEntries = Directory.GetFiles(StreamingAssetsDir_B);
			int fileEntries_len = fileEntries.Length;
			if ( ! Directory.Exists(desPath_B) ) {
				Directory.CreateDirectory(desPath_B);
			}
			for (int ii=0;ii<fileEntries_len;ii++) {
				FileInfo fileInfo = new FileInfo(fileEntries[ii]);
				string name = fileInfo.Name;
				if ( ! File.Exists(desPath_B + Path.DirectorySeparatorChar + name) ) {
					File.Copy(StreamingAssetsDir_B + Path.DirectorySeparatorChar + name, desPath_B + Path.DirectorySeparatorChar + name);
				}
			}
		}
	}
}
