// Stand-in for the gallery plugin: an image saved to the phone's gallery lands in DATA/gallery/<album>.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<string> ImageFinishedSaving;

	public static IEnumerator SaveExisting(byte[] bytes, string name, string ext, string folder, bool flag)
	{
		string dir = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "..", "gallery", Path.GetFileName(folder.TrimEnd('/'))));
		Directory.CreateDirectory(dir);
		string path = Path.Combine(dir, name + ext);
		File.WriteAllBytes(path, bytes);
		Engine.Log("gallery: saved " + path);
		yield return null;
		if (ImageFinishedSaving != null) ImageFinishedSaving(path);
	}
}
