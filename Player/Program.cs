// The start: the host's part of the app. It reads the options, registers the scenes and hands over to the engine stand-in.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args) { Run(args, Console.Out); }

	// Options: --scene NAME, --script CLASS, --input FILE, --seconds N, --server HOST:PORT, --data DIR, --platform NAME, --screen WxH, --set KEY=VALUE.
	public static void Run(string[] args, TextWriter output)
	{
		Assembly.Load("Assembly-CSharp");
		Engine.Reset();
		Vuforia.TrackableBehaviour.AddCommands();
		Engine.Output = output;
		string scene = null, script = null, inputFile = null;
		float seconds = 10;
		Engine.Settings.Clear();
		Engine.Settings["assets"] = Scenes.Root("Assets");
		Engine.Settings["server"] = "127.0.0.1:8085";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string v = args[i + 1];
			switch (args[i])
			{
				case "--scene": scene = v; break;
				case "--script": script = v; break;
				case "--input": inputFile = v; break;
				case "--seconds": seconds = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
				case "--set": Engine.Settings[v.Substring(0, v.IndexOf('='))] = v.Substring(v.IndexOf('=') + 1); break;
				default: Engine.Settings[args[i].TrimStart('-')] = v; break;
			}
		}
		// Every host the scripts name goes to the server stand-in.
		Engine.Settings["host:*"] = Engine.Settings["server"];
		Scenes.Register();
		if (script != null) Engine.AddScene("script", () => Scenes.ScriptScene(script));
		Engine.LoadLevel(script != null ? "script" : scene ?? "splash");
		if (inputFile != null) Engine.ReadInput(inputFile);
		Engine.Run(seconds);
		Engine.Dump();
	}
}
