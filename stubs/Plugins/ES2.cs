// Stand-in for Easy Save 2: values go through the registered ES2Type into DATA/persistent/es2.txt, one "key=value" a line, the parts of a value tab-separated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
	static string File_ { get { return Path.Combine(Application.persistentDataPath, "es2.txt"); } }
	static Dictionary<string, string> All() { return File.Exists(File_) ? File.ReadAllLines(File_).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>(); }
	public static bool Exists(string key) { return All().ContainsKey(key); }
	public static void Save<T>(T data, string key)
	{
		ES2Writer w = new ES2Writer();
		// Only types registered in ES2TypeManager.types can be saved here, and any other type
		// throws KeyNotFoundException, unlike Easy Save 2, which saves its built-in supported
		// types without registration.
		ES2TypeManager.types[typeof(T)].Write(data, w);
		Dictionary<string, string> all = All();
		all[key] = string.Join("\t", w.parts);
		File.WriteAllLines(File_, all.Select(p => p.Key + "=" + p.Value));
	}
	public static T Load<T>(string key) { return (T)ES2TypeManager.types[typeof(T)].Read(new ES2Reader(All()[key])); }
}

public static class ES2TypeManager
{
	public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
}

public class ES2Type
{
	public int key;
	Type type;
	public ES2Type(Type type) { this.type = type; }
	public virtual void Write(object data, ES2Writer writer) { throw new NotSupportedException("ES2 write " + type.Name); }
	public virtual object Read(ES2Reader reader) { throw new NotSupportedException("ES2 read " + type.Name); }
}

public class ES2Writer
{
	internal List<string> parts = new List<string>();
	public void Write(string v) { parts.Add(v); }
	public void Write(bool v) { parts.Add(v.ToString()); }
	public void Write(float v) { parts.Add(v.ToString("R", CultureInfo.InvariantCulture)); }
	public void Write(Vector2 v) { Write(v.x); Write(v.y); }
	public void Write(Rect v) { Write(v.x); Write(v.y); Write(v.width); Write(v.height); }
	public void Write(Texture2D v) { Write(v.name); Write(v.width); Write(v.height); Write(Convert.ToBase64String(v.EncodeToPNG() ?? new byte[0])); }
}

public class ES2Reader
{
	Queue<string> parts;
	internal ES2Reader(string value) { parts = new Queue<string>(value.Split('\t')); }
	float F() { return float.Parse(parts.Dequeue(), CultureInfo.InvariantCulture); }
	public T Read<T>()
	{
		Type t = typeof(T);
		if (t == typeof(float)) return (T)(object)F();
		if (t == typeof(bool)) return (T)(object)bool.Parse(parts.Dequeue());
		if (t == typeof(Vector2)) return (T)(object)new Vector2(F(), F());
		if (t == typeof(Rect)) return (T)(object)new Rect(F(), F(), F(), F());
		if (t == typeof(Texture2D))
		{
			Texture2D x = new Texture2D(0, 0) { name = parts.Dequeue() };
			x.width = (int)F(); x.height = (int)F();
			x.LoadImage(Convert.FromBase64String(parts.Dequeue()));
			return (T)(object)x;
		}
		return (T)(object)parts.Dequeue();
	}
}
