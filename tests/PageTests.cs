using System.Globalization;
using UnityEngine;
using Xunit;

// A tracked page from the main scene against the server stand-in: its load and cache, its layers, the progress bar and the errors.
public class PageTests : IClassFixture<ServerFixture>
{
	static string Www = Scenes.Root("stubs") + "/server/www/asset/";
	string host;
	public PageTests(ServerFixture s) { host = s.Host; }
	// Touches page p at t (after the intro on a first run); a run with data starts where that one ended.
	Run Page(string p, float t, string input, float seconds, string data = null, string server = null)
	{
		List<string> a = new List<string> { "--scene", "main_test_1", "--seconds", seconds.ToString(CultureInfo.InvariantCulture), "--server", server ?? host };
		if (data != null) a.AddRange(new[] { "--data", data });
		string touch = string.Format(CultureInfo.InvariantCulture, "{0} found {1}; {2} touch tracker_touch_cube; ", t, p, t + 0.5f);
		return new Run((data == null ? "0.5 tap 169 1023; 2 tap 540 960; " : "") + touch + input, a.ToArray());
	}
	static string Dump(Run r, string at) { string d = r.Out.Substring(r.Out.IndexOf("== dump at " + at)); int e = d.IndexOf("\n["); return e < 0 ? d : d.Substring(0, e); }
	static string Last(Run r) { return r.Out.Substring(r.Out.LastIndexOf("== dump")); }
	static string Line(string dump, string name) { return dump.Split('\n').First(l => l.TrimStart().StartsWith(name + " ")); }

	[Fact]
	public void PageIsCachedByItsMd5AndLoadsAgainFromTheCacheOnlineAndOffline()
	{
		Run a = Page("cover2", 2.5f, "", 5);
		string cache = a.File_("persistent/CacheJasonContent/");
		Assert.Equal(File.ReadAllText(Www + "json/cover2.php"), File.ReadAllText(cache + "6CF1314700035CB3BDBACAB851C4EFB5.641"));
		Assert.Equal(File.ReadAllBytes(Www + "demokey/pano6.641"), File.ReadAllBytes(cache + "pano6.641"));
		StringWriter log = new StringWriter();
		TextWriter was = Console.Out;
		Console.SetOut(log);
		Run b;
		try { b = Page("cover2", 1.5f, "2.13 dump", 4, a.Data); } finally { Console.SetOut(was); }
		Assert.Contains("/asset/json/cover2.php", log.ToString());
		Assert.DoesNotContain("/asset/demokey/", log.ToString());
		Assert.Contains(") loading_text", Dump(b, "2.13"));
		Run c = Page("cover2", 1.5f, "", 4, a.Data, "127.0.0.1:1");
		foreach (Run r in new[] { a, b, c })
			Assert.Contains("_MainTex=pic2(Clone)", Line(Last(r), "pct_1"));
		c.Has("------------------------15");
	}

	[Fact]
	public void ImageIsPlacedTurnedAndFadesInAndItsMotionLoopMovesOutAndRestarts()
	{
		Run r = Page("cover2", 2.5f, "4.7 dump; 5.2 dump; 5.7 dump", 5.7f);
		Assert.Equal(new Vector3(340, 0, 330), GameObject.Find("pct_1").transform.localEulerAngles);
		string[] pct = { "pct_0 pos(50.0, -40.0, 0.0) scale(100.0, 60.0, 1.0)", "pct_0 pos(71.8, -40.0, 0.0)", "pct_0 pos(50.0, -40.0, 0.0)" };
		string[] alpha = { "0.716) _MainTex=pic1(Clone)", "1.000) _MainTex=pic1(Clone)", "0.716) _MainTex=pic1(Clone)" };
		for (int i = 0; i < 3; i++)
		{
			string l = Line(Dump(r, new[] { "4.70", "5.20", "5.70" }[i]), "pct_0");
			Assert.StartsWith(pct[i], l.Trim());
			Assert.Contains(alpha[i], l);
		}
		Assert.StartsWith("pct_1 pos(50.0, -120.0, 0.0) scale(100.0, 60.0, 1.0)", Line(Last(r), "pct_1").Trim());
	}

	[Fact]
	public void TextsShowPersianAndEnglishFontsColoursBackgroundsAndPicksFromTheirUrls()
	{
		Run r = Page("cover2", 2.5f, "4.7 dump; 4.8 lost cover2; 4.9 found page2a; 5.4 touch tracker_touch_cube", 7.5f);
		string cover = Dump(r, "4.70"), page = Last(r);
		Assert.Contains("TextMesh [\"»j#½nIµ{#¾±\\¶\" font F_nazanin", Line(cover, "txt_0"));
		Assert.Contains("_Color=RGBA(0.000, 0.000, 0.000, 0.716)", Line(cover, "txt_0"));
		Assert.EndsWith("BoxCollider, MeshRenderer [Unlit/Transparent _Color=RGBA(1.000, 1.000, 1.000, 0.716)]", Line(cover, "Back_Ground_txt_0"));
		Assert.Contains("TextMesh [\"Hello reader\" font tahomabd_0", Line(page, "txt_0"));
		Assert.Contains("_Color=RGBA(0.200, 0.000, 0.000, 1.000)", Line(page, "txt_0"));
		Assert.Contains("MeshRenderer [off", Line(page, "Back_Ground_txt_0"));
		Assert.Contains(Line(page, "txt_1").Split('"')[1], new[] { "Ï»H#¸T¶", "³»j#¸T¶" });
		Assert.Contains("TextMesh [\"³¼w#¸T¶\"", Line(page, "txt_2"));
	}
}
