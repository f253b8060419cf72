/*
 * Checks scripts that fetch from an in-process Server, spawn clones, and save settings through
 * ES2. The ES2 test also calls ES2.Save and ES2.Load directly, after the run, to round-trip a
 * sprite. ES2TypeManager.types is static, so it is reset before the type count is checked.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WebSaveTests
{
	[Fact]
	public async Task WebDrawingButtonsFetchFromServerAndBuildPrimitives()
	{
		var app = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Directory.CreateTempSubdirectory("server-").FullName });
		await app.StartAsync();
		try
		{
			Run r = new Run("1 tap 100 50; 2 tap 100 150; 3 tap 100 250", "--script", "web_Drawing", "--seconds", "5", "--server", new Uri(app.Urls.First()).Authority);
			// Each of the three taps at x 100 fires a different request or build, and all of their
			// results must appear in one log.
			r.Has("] web text", "] 69\n", "pct_cube pos(-30.0, -40.0, 0.0) scale(36.0, 36.0, 1.0)", "Target pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter [mesh Cube], MeshRenderer [Diffuse _MainTex=]", "  Cylinder pos(-2.0, 1.0, 0.0)", "  Cube pos(0.0, 0.0, 89.0)");
		}
		finally { await app.StopAsync(); }
	}

	[Fact]
	public void UniqueGameLogicCreatesUpToTenAndRescalesSceneObjects()
	{
		Run r = new Run("", "--script", "UniqueGameLogic", "--seconds", "16");
		// Over 16 s, either 9 or 10 clones may be spawned.
		Assert.InRange(Regex.Matches(r.Out, @"\(Clone\) pos").Count, 9, 10);
		Assert.Matches(@"\n  (Cube|Sphere)\(Clone\)", r.Out);
		// The scene's capsule must no longer print at unit scale, which shows it was rescaled.
		r.Lacks("Capsule pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0)");
	}

	[Fact]
	public void NativeBridgeWritesDefaultsAndClearsSchedules()
	{
		Run r = new Run("", "--script", "NativeBridge", "--seconds", "1");
		r.Has(".UnityBridge.clearAll()");
		string[] saved = File.ReadAllLines(r.File_("persistent/es2.txt"));
		Assert.Equal(26, saved.Length);
		// Of the 26 saved key=value lines, exactly these four keys end in True, and in this order.
		Assert.Equal(new[] { "is_autoupdate", "option1_checkbox", "option11_checkbox", "option21_checkbox" }, saved.Where(l => l.EndsWith("=True")).Select(l => l.Split('=')[0]));
	}

	[Fact]
	public void ES2InitRegistersTypesAndASpriteSurvivesSaveAndLoad()
	{
		// A fresh registry makes the count of 35 come from ES2Init alone.
		ES2TypeManager.types = new Dictionary<Type, ES2Type>();
		new Run("", "--script", "ES2Init", "--seconds", "1").Lacks("ES2Init pos");
		Assert.Equal(35, ES2TypeManager.types.Count);
		Texture2D tex = Resources.Load<Texture2D>("Images/play");
		// With 50 pixels per unit, the loaded bounds width must equal tex.width / 50.
		ES2.Save(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.25f, 0.75f), 50), "sprite");
		Sprite s = ES2.Load<Sprite>("sprite");
		// Loading under the same key "sprite" must return the same texture name, size and rect,
		// with the pivot kept to four decimals.
		Assert.Equal(("play", tex.width, tex.height, new Rect(0, 0, tex.width, tex.height)), (s.texture.name, s.texture.width, s.texture.height, s.rect));
		Assert.Equal(0.25, s.pivot.x, 4);
		Assert.Equal(0.75, s.pivot.y, 4);
		Assert.Equal(tex.width / 50f, s.bounds.size.x, 4);
	}
}
