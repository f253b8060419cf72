using System.Globalization;
using UnityEngine;
using Xunit;

// A tracked page from the main scene against the server stand-in: its load and cache, its layers, the progress bar and the errors.
public class PageTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// Folder of the served originals, for byte-for-byte comparison with the cache.
	/// </summary>
	static string Www = Scenes.Root("stubs") + "/server/www/asset/";
	string host;
	public PageTests(ServerFixture s) { host = s.Host; }
	// Touches page p at t (after the intro on a first run); a run with data starts where that one ended.
	Run Page(string p, float t, string input, float seconds, string data = null, string server = null)
	{
		List<string> a = new List<string> { "--scene", "main_test_1", "--seconds", seconds.ToString(CultureInfo.InvariantCulture), "--server", server ?? host };
		if (data != null) a.AddRange(new[] { "--data", data });
		// The touch follows the found step by half a second; for t = 2.5 and page cover2 this
		// gives "2.5 found cover2; 3 touch tracker_touch_cube; ".
		string touch = string.Format(CultureInfo.InvariantCulture, "{0} found {1}; {2} touch tracker_touch_cube; ", t, p, t + 0.5f);
		return new Run((data == null ? "0.5 tap 169 1023; 2 tap 540 960; " : "") + touch + input, a.ToArray());
	}
	// Page p run once, its cached json (file) edited, then run again offline from the cache.
	Run Edited(string p, string file, string from, string to, string input, float seconds)
	{
		// A 4 s online run touches the page at 2.5 s, which leaves its json in the cache.
		Run a = Page(p, 2.5f, "", 4);
		string page = a.File_("persistent/CacheJasonContent/" + file);
		File.WriteAllText(page, File.ReadAllText(page).Replace(from, to));
		// The second run touches at 1.5 s from the same data, offline, so only the edited cache
		// can supply the page.
		return Page(p, 1.5f, input, seconds, a.Data, "127.0.0.1:1");
	}
	/// <summary>
	/// Matching the name followed by a space keeps "pct_1" from matching "pct_10"; First throws
	/// when no line matches, which fails the test.
	/// </summary>
	static string Line(string dump, string name) { return dump.Split('\n').First(l => l.TrimStart().StartsWith(name + " ")); }

	[Fact]
	public void PageIsCachedByItsMd5AndLoadsAgainFromTheCacheOnlineAndOffline()
	{
		Run a = Page("cover2", 2.5f, "", 5);
		string cache = a.File_("persistent/CacheJasonContent/");
		// The page's json is stored under a hex name with the .641 extension, and the panorama
		// face is stored under its own name; both equal the served files.
		Assert.Equal(File.ReadAllText(Www + "json/cover2.php"), File.ReadAllText(cache + "6CF1314700035CB3BDBACAB851C4EFB5.641"));
		Assert.Equal(File.ReadAllBytes(Www + "demokey/pano6.641"), File.ReadAllBytes(cache + "pano6.641"));
		StringWriter log = new StringWriter();
		TextWriter was = Console.Out;
		// The server logs its requests to the console in this process, so the output is captured
		// and then restored in finally even if the run throws.
		Console.SetOut(log);
		Run b;
		try { b = Page("cover2", 1.5f, "2.13 dump", 4, a.Data); } finally { Console.SetOut(was); }
		// The second online run asks for the page json again but for no demokey media, so the
		// cached media are reused.
		Assert.Contains("/asset/json/cover2.php", log.ToString());
		Assert.DoesNotContain("/asset/demokey/", log.ToString());
		Assert.Contains(") loading_text", b.At("2.13"));
		// Run c is the same page from the cache with the server unreachable; all three runs must
		// show the same picture on pct_1.
		Run c = Page("cover2", 1.5f, "", 4, a.Data, "127.0.0.1:1");
		foreach (Run r in new[] { a, b, c })
			Assert.Contains("_MainTex=pic2(Clone)", Line(r.Last, "pct_1"));
		c.Has("------------------------15");
	}

	[Fact]
	public void ImageIsPlacedTurnedAndFadesInAndItsMotionLoopMovesOutAndRestarts()
	{
		// Dumps at 4.7, 5.2 and 5.7 s take pct_0 through its loop: x 50 → 71.8 → 50 and alpha
		// 0.716 → 1 → 0.716. The same state at 4.7 and 5.7 shows the loop back at its start one
		// second on.
		Run r = Page("cover2", 2.5f, "4.7 dump; 5.2 dump; 5.7 dump", 5.7f);
		// localEulerAngles comes back in the 0 to 360 range, so a turn of -20 degrees reads as
		// 340.
		Assert.Equal(new Vector3(340, 0, 330), GameObject.Find("pct_1").transform.localEulerAngles);
		string[] at = { "4.70", "5.20", "5.70" }, x = { "50.0", "71.8", "50.0" }, alpha = { "0.716", "1.000", "0.716" };
		for (int i = 0; i < 3; i++)
		{
			string l = Line(r.At(at[i]), "pct_0");
			Assert.Contains("pct_0 pos(" + x[i] + ", -40.0, 0.0) scale(100.0, 60.0, 1.0)", l);
			Assert.Contains(alpha[i] + ") _MainTex=pic1(Clone)", l);
		}
		Assert.StartsWith("pct_1 pos(50.0, -120.0, 0.0) scale(100.0, 60.0, 1.0)", Line(r.Last, "pct_1").Trim());
	}

	// A motion loop with both a move-out and a fade-out (cover2's first image, its fade-out turned on in the cache) runs each cycle alike on two tweens, not twice as many each cycle.
	[Fact]
	public void ImageLoopWithMoveOutAndFadeOutKeepsItsTweensOverALongRun()
	{
		// The dumps at 5 s and 15 s must give the same line, ending with exactly two iTween
		// components; extra tweens added each cycle would lengthen the line.
		Run r = Edited("cover2", "6CF1314700035CB3BDBACAB851C4EFB5.641", "\"moveout\":1,\"fadein\":1,\"fadeout\":0", "\"moveout\":1,\"fadein\":1,\"fadeout\":1", "5 dump", 15);
		Assert.Equal(Line(r.At("5.00"), "pct_0"), Line(r.Last, "pct_0"));
		Assert.EndsWith("0.713) _MainTex=pic1(Clone)], LinkButton, MovingFinishedLoopPct, iTween, iTween", Line(r.Last, "pct_0"));
	}

	[Fact]
	public void TextsShowPersianAndEnglishFontsColoursBackgroundsAndPicksFromTheirUrls()
	{
		// cover2 is dumped at 4.7 s; then page2a is found at 4.9 s and touched half a second
		// later, and its texts are read at the end.
		Run r = Page("cover2", 2.5f, "4.7 dump; 4.8 lost cover2; 4.9 found page2a; 5.4 touch tracker_touch_cube", 7.5f);
		string cover = r.At("4.70"), page = r.Last;
		Assert.Contains("TextMesh [\"»j#½nIµ{#¾±\\¶\" font F_nazanin", Line(cover, "txt_0"));
		Assert.Contains("_Color=RGBA(0.000, 0.000, 0.000, 0.716)", Line(cover, "txt_0"));
		Assert.EndsWith("BoxCollider, MeshRenderer [Unlit/Transparent _Color=RGBA(1.000, 1.000, 1.000, 0.716)]", Line(cover, "Back_Ground_txt_0"));
		Assert.Contains("TextMesh [\"Hello reader\" font tahomabd_0", Line(page, "txt_0"));
		Assert.Contains("_Color=RGBA(0.200, 0.000, 0.000, 1.000)", Line(page, "txt_0"));
		Assert.Contains("MeshRenderer [off", Line(page, "Back_Ground_txt_0"));
		// txt_1 takes its text from a URL, and either of the two expected picks is accepted.
		Assert.Contains(Line(page, "txt_1").Split('"')[1], new[] { "Ï»H#¸T¶", "³»j#¸T¶" });
		Assert.Contains("TextMesh [\"³¼w#¸T¶\"", Line(page, "txt_2"));
	}

	// A font name in neither list gets the Persian default; Latin letters in a Persian text stay themselves (cover2's text changed in the cache).
	[Fact]
	public void TextWithAnUnknownFontAndLatinLettersIsBuilt()
	{
		Run r = Edited("cover2", "6CF1314700035CB3BDBACAB851C4EFB5.641", "\"text_content\":\"مجله شماره دو\",\"font\":\"B Nazanin\"", "\"text_content\":\"مجله AB\",\"font\":\"B Unknown\"", "", 4);
		// The Latin letters stay as themselves, in the reversed order the rendering gives, as
		// "BA".
		Assert.Contains("TextMesh [\"BA#¾±\\¶\" font F_nazanin", Line(r.Last, "txt_0"));
	}

	[Fact]
	public void MaskPutsFourCubesAroundAHoleOverThePage()
	{
		string d = Page("logo", 2.5f, "", 7.5f).Last;
		Assert.Contains("mask_parent_0 pos(100.0, -150.0, -4.0)", d);
		// The four cubes lie 400 to the left and right and 600 above and below the parent, leaving
		// the hole in the middle.
		foreach (string c in new[] { "mask_0_0 pos(-400.0, 0.0, 0.0) scale(600.0, 600.0, -8.0)", "mask_1_0 pos(0.0, -600.0, 0.0) scale(400.0, 900.0, -8.0)", "mask_2_0 pos(400.0, 0.0, 0.0) scale(600.0, 600.0, -8.0)", "mask_3_0 pos(0.0, 600.0, 0.0) scale(400.0, 900.0, -8.0)" })
			Assert.Contains(c, d);
	}

	[Fact]
	public void ColouredLayerIsARoundedPanelWithACollider()
	{
		Run r = Page("badge", 2.5f, "4.3 dump", 5);
		// At 4.3 s the fade-in has reached alpha 0.556; at the end it is 1.
		Assert.Contains("colored_layer_0 pos(50.0, -40.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter [mesh ], BoxCollider, MeshRenderer [Unlit/Transparent _Color=RGBA(1.000, 0.500, 0.000, 0.556)]", r.At("4.30"));
		Assert.Contains("_Color=RGBA(1.000, 0.500, 0.000, 1.000)]", Line(r.Last, "colored_layer_0"));
		Mesh m = GameObject.Find("colored_layer_0").GetComponent<MeshFilter>().mesh;
		Assert.Equal(new Vector3(100, 60, 0), m.bounds.size);
		// The bounds are the full 100 by 60, yet no vertex sits on the corner (50,30), so the
		// corners are rounded.
		Assert.DoesNotContain(new Vector3(50, 30, 0), m.vertices);
	}

	// A panel with an exit fade (badge's, turned on in the cache) is gone when the fade ends.
	[Fact]
	public void ColouredLayerWithAnExitIsDestroyedWhenItEnds()
	{
		// twn_2 and fadeout are turned on in the cached json; the panel is still there at 3.6 s
		// and gone by 4.5 s.
		Run r = Edited("badge", "DCDD1274F35AC5A8573E07B0582AD92C_1662.641", "\"twn_2\":0,\"movein\":0,\"moveout\":0,\"fadein\":1,\"fadeout\":0", "\"twn_2\":1,\"movein\":0,\"moveout\":0,\"fadein\":1,\"fadeout\":1", "3.6 dump", 4.5f);
		Assert.Contains("colored_layer_0", r.At("3.60"));
		Assert.DoesNotContain("colored_layer_0", r.Last);
	}

	[Fact]
	public void ProgressBarCountsDownloadsItsCancelDropsThePageAndItsErrorsCloseOnOk()
	{
		// The dump at 3.1 s is the progress bar mid-download; the tap at (540,1800) falls inside
		// the cancel Button (350,1709,380,127).
		Run a = Page("cover2", 2.5f, "3.1 dump; 3.2 tap 540 1800; 3.3 dump", 3.3f);
		Assert.Contains("(346,923,388,6) empty_box1\n  DrawTexture (-42,923,388,6) full_box\n  DrawTexture (488,885,104,16) downloading_text\n  DrawTexture (631,945,68,46) percent_texture\n  DrawTexture (462,945,68,46) number8\n  DrawTexture (394,945,68,46) slash_texture\n"
			+ "  DrawTexture (546,958,1,21) khatevasat\n  DrawTexture (327,945,68,46) number1\n  DrawTexture (563,945,68,46) number0\n  DrawTexture (517,1759,47,76) cancel\n  Button (350,1709,380,127)", a.At("3.10"));
		string cancelled = a.At("3.30");
		Assert.Contains("Camera [depth -10]", cancelled);
		Assert.DoesNotContain("Main1_Container", cancelled);
		Assert.DoesNotContain("back_pixel", cancelled);
		// Offline from the cancelled run, the page is only partly cached, so cover2 shows the
		// download error. page2a was never cached, so it shows the no-internet error; each tap at
		// (540,960) is the OK that closes the error.
		Run b = Page("cover2", 1.5f, "2.5 dump; 3 tap 540 960; 3.1 dump; 3.2 lost cover2; 3.3 found page2a; 3.8 touch tracker_touch_cube; 4 dump; 4.2 tap 540 960", 4.3f, a.Data, "127.0.0.1:1");
		Assert.Contains(") error_2_during_download_text", b.At("2.50"));
		Assert.Contains(") error_1_no_internet_text", b.At("4.00"));
		foreach (string d in new[] { b.At("3.10"), b.Last })
		{
			Assert.Contains("Camera [depth -10]", d);
			Assert.DoesNotContain("back_pixel", d);
		}
	}

	// A cached file that cannot be read (a link to nothing) shows the load error, not the download error; OK closes it.
	[Fact]
	public void CachedFileThatCannotBeReadShowsTheLoadError()
	{
		Run a = Page("cover2", 2.5f, "", 4);
		string pic = a.File_("persistent/CacheJasonContent/pic1.641");
		File.Delete(pic);
		// The file name stays in the folder but points to nothing, so opening it fails.
		File.CreateSymbolicLink(pic, pic + ".gone");
		Run b = Page("cover2", 1.5f, "3 dump; 3.5 tap 540 960", 4, a.Data, "127.0.0.1:1");
		Assert.Contains(") error_3_during_load_text", b.At("3.00"));
		Assert.DoesNotContain("back_pixel", b.Last);
	}

	[Fact]
	public void OfflineACachedPageWithTextsFromUrlsIsBuiltWithoutThem()
	{
		// page2a's texts come from URLs, which cannot be fetched offline; txt_1 is still built,
		// under its New Game Object parent.
		Run b = Page("page2a", 1.5f, "", 4, Page("page2a", 2.5f, "", 4).Data, "127.0.0.1:1").Lacks("Exception");
		Assert.Contains("New Game Object pos(50.0, -260.0, 0.0) scale(1.0, 1.0, 1.0)\n      txt_1 pos(0.0, 0.0, 0.0)", b.Last);
	}

	// A cached 3D model that is no bundle, before a second 3D layer: the page loads on and shows the model popup.
	[Fact]
	public void ModelThatIsNoBundleBeforeAnother3DLayerShowsThePopup()
	{
		Run a = Page("stamp", 2.5f, "", 4);
		string cache = a.File_("persistent/CacheJasonContent/"), page = cache + "96B8C78DE832E9D7AFC9731FE6268A47_1662.641";
		string[] l = File.ReadAllText(page).Split('\n');
		// The first json line is kept, the layer line gets the broken model, and a copy of that
		// layer renamed layer_1 follows, with its trailing comma replaced by the closing brace.
		File.WriteAllText(page, l[0] + "\n" + l[1].Replace("\"robot\"", "\"broken\"") + "\n" + l[1].Replace("layer_0", "layer_1").TrimEnd(',') + "}");
		// "x" is no asset bundle, so loading the first model fails.
		File.WriteAllText(cache + "broken.641", "x");
		Run b = Page("stamp", 1.5f, "", 4, a.Data, "127.0.0.1:1").Lacks("Exception");
		Assert.Contains(") model3d_popup_1", b.Last);
		Assert.Contains("Camera [depth -10]", b.Last);
	}

	[Fact]
	public void UnknownLayerShowsAPopupATapClosesAndAnInactivePageShowsNothing()
	{
		Run r = Page("cover1", 2.5f, "4.5 dump; 5 tap 540 960; 5.1 lost cover1; 5.2 found page1a; 5.7 touch tracker_touch_cube", 7);
		Assert.Contains(") unknownElementDetected", r.At("4.50"));
		Assert.Contains("pct_0", r.At("4.50"));
		Assert.DoesNotContain("unknownElementDetected", r.Last);
		// page1a's trackable is followed directly by the next trackable, so nothing was built
		// under it.
		Assert.Contains("[page1a TRACKED], TrackableEventHandler\nTrackable_cover2", r.Last);
		Assert.Contains("Main1_Container_page1a", r.Last);
	}

	[Fact]
	public void CacheOverItsLimitLosesItsOldestFilesFirst()
	{
		// The cache is filled by hand before the first run: two 30 MB files, then a 250 MB one.
		string data = Directory.CreateTempSubdirectory("player-").FullName, cache = Directory.CreateDirectory(data + "/persistent/CacheJasonContent").FullName + "/";
		foreach ((string f, int mb) in new[] { ("old1", 30), ("old2", 30), ("new", 250) })
		{
			// mb << 20 turns megabytes into bytes, e.g. 30 << 20 = 31457280.
			using (FileStream s = File.Create(cache + f)) s.SetLength(mb << 20);
			// The pause keeps the files' timestamps apart, so they are ordered from oldest to
			// newest.
			Thread.Sleep(20);
		}
		Run r = new Run("0.5 tap 169 1023; 2 tap 540 960; 2.5 found cover2; 3 touch tracker_touch_cube", "--scene", "main_test_1", "--seconds", "3.5", "--server", host, "--data", data);
		// Where keeps the listed order, so the check states exactly which files remain: the two
		// oldest are gone and the newest file and the downloaded picture stay.
		Assert.Equal(new[] { "new", "pic1.641" }, new[] { "old1", "old2", "new", "pic1.641" }.Where(f => File.Exists(cache + f)));
	}
}
