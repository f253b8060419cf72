using UnityEngine;
using Xunit;

// Links on page elements and the scenes they load (panorama, 3D viewer, map), from a page touched in main_test_1.
public class LinkTests : IClassFixture<ServerFixture>
{
	string host;
	public LinkTests(ServerFixture s) { host = s.Host; }
	Run Page(string page, string input, string seconds)
	{
		return new Run("0.5 tap 169 1023; 2 tap 540 960; 2.5 found " + page + "; 3 touch tracker_touch_cube; " + input, "--scene", "main_test_1", "--seconds", seconds, "--server", host);
	}

	// A URL link opens it; a panorama link shows the spinner while its scene loads.
	[Fact]
	public void UrlLinkOpensAndPanoramaLinkSpinsWhileItsSceneLoads()
	{
		Run r = Page("cover2", "5 touch pct_0; 5.5 touch pct_1; 5.54 dump", "5.6").Has("OpenURL http://assets.example/\n");
		Assert.Contains("scene panorama", r.At("5.53"));
		Assert.Contains("spinner_2", r.At("5.53"));
	}

	// The six cached faces with the load progress, the gyro's look until its button stops it (its label while the tween runs), the help while its tween runs, the scrollbar's yaw, back (Escape) to the page kept in memory.
	[Fact]
	public void PanoramaLoadsTheFacesTurnsWithTheGyroAndGoesBack()
	{
		Run r = Page("cover2", "5 touch pct_1; 5.1 dump; 6 gyro 0 90 0; 6.5 dump; 7 tap 50 50; 7.5 gyro 0 0 0; 8 tap 50 265; 10 dump; 11.5 dump; 12 key Escape; 13 found cover2", "15.7");
		Assert.Contains("number16", r.At("5.10"));
		string look = r.At("6.50");
		Assert.Contains("Sky pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [Skybox/6 Sided _BackTex=pano2(Clone) _DownTex=pano6(Clone) _FrontTex=pano1(Clone) _LeftTex=pano4(Clone) _RightTex=pano3(Clone) _UpTex=pano5(Clone)]", look);
		Assert.Contains("Camera [depth -10 rot(0.0, 270.0, 270.0)]", look);
		Assert.Contains("move_help", look);
		string off = r.At("11.50");
		Assert.Contains("Camera [depth -10 rot(0.0, 180.0, 270.0)]", off);
		Assert.Contains("btn_off\n  DrawTexture (82,39,234,28) faal_sazi_off", r.At("10.00"));
		Assert.DoesNotContain("faal_sazi", off);
		Assert.DoesNotContain("move_help", off);
		string back = r.Last;
		Assert.Contains("scene main_test_1", back);
		Assert.Contains("    pct_1 pos", back);
	}

	// Offline from the cache: a face the page leaves blank stays bare and the rest load; a face gone from the cache after the page loaded (as a cleaner may do) shows the load error until its OK goes back.
	[Fact]
	public void PanoramaLoadsWithABlankFaceAndAFaceGoneFromTheCacheShowsTheLoadError()
	{
		Run a = Page("cover2", "", "4");
		string page = a.File_("persistent/CacheJasonContent/6CF1314700035CB3BDBACAB851C4EFB5.641");
		File.WriteAllText(page, File.ReadAllText(page).Replace("\"img_6\":\"pano6\"", "\"img_6\":\"\""));
		Action gone = () => { if (Time.frameCount == 240) File.Delete(a.File_("persistent/CacheJasonContent/pano3.641")); };
		Engine.InputHook += gone;
		Run r;
		try { r = new Run("1.5 found cover2; 2 touch tracker_touch_cube; 4 touch pct_1; 5 dump; 5.5 key Escape; 6 found cover2; 9 touch pct_1; 10 dump; 10.5 tap 540 960", "--scene", "main_test_1", "--seconds", "11", "--server", "127.0.0.1:1", "--data", a.Data); } finally { Engine.InputHook -= gone; }
		Assert.Contains("MeshRenderer [Skybox/6 Sided _BackTex=pano2(Clone) _DownTex= _FrontTex=pano1(Clone) _LeftTex=pano4(Clone) _RightTex=pano3(Clone) _UpTex=pano5(Clone)]", r.At("5.00"));
		Assert.Contains("Camera [depth -10", r.At("5.00"));
		Assert.Contains("error_3_during_load_text", r.At("10.00"));
		r.Lacks("Exception");
		Assert.Contains("scene main_test_1", r.Last);
	}

	// The prototype overlay (--script): the help shows while its tween runs, then hides; the button's state label shows while its tween runs, then hides; back is logged.
	[Fact]
	public void PrototypeOverlayHelpAndLabelFollowTheirTweens()
	{
		Run r = new Run("1 dump; 2 tap 50 50; 4.5 tap 50 1850; 5 dump", "--script", "panaroma", "--seconds", "7").Has("] back\n");
		Assert.Contains("move_help", r.At("1.00"));
		Assert.Contains("btn_off\n  DrawTexture (73,39,159,19) faal_sazi_off", r.At("5.00"));
		Assert.DoesNotContain("faal_sazi", r.Last);
		Assert.DoesNotContain("move_help", r.Last);
	}

	// MyDiveGUI: nothing in the app turns the Dive rig on, so the test does (as the Dive SDK's switch would); its button turns the rig off and the panorama's camera back on.
	[Fact]
	public void DiveButtonSwitchesTheEyeCamerasBack()
	{
		Action dive = () => { if (Time.frameCount != 180) return; GyroCam g = UnityEngine.Object.FindObjectOfType<GyroCam>(); g.Dive_Camera.SetActive(true); g.Camera_left.SetActive(true); g.Panoramic_Cam_Pivot.SetActive(false); };
		Engine.InputHook += dive;
		Run r;
		try { r = Page("cover2", "5 touch pct_1; 6.1 dump; 7 tap 50 50", "7.1"); } finally { Engine.InputHook -= dive; }
		Assert.Contains("Panoramic Cam Pivot (inactive)", r.At("6.10"));
		Assert.Contains("Dive_Camera pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MyDiveGUI\n  Camera_left pos", r.At("6.10"));
		Assert.Contains("Panoramic Cam Pivot pos", r.Last);
		Assert.Contains("Dive_Camera (inactive) pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MyDiveGUI\n  Camera_left (inactive)", r.Last);
	}

	// The stamp's 3D link loads the viewer, which copies the page's model (kept hidden in its container) with its renderers and colliders on.
	[Fact]
	public void ModelLinkOpensTheViewerWithACopyOfThePageModel()
	{
		string v = Page("stamp", "5.5 touch model_3d_box_collider_0", "6").Last;
		Assert.Contains("scene rotate", v);
		Assert.Contains("Robot(Clone) pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [off], BoxCollider [off], Animation", v);
		Assert.Contains("parent pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0)\n  Robot(Clone)(Clone) pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer, BoxCollider, Animation [stopped Default]\n    Arm pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer\n", v);
	}

	// The map link's points with their icons; a touched one shows its title (glyph-mapped Persian) and the map takes no input until the next touch closes it. The page's other image links to a URL.
	[Fact]
	public void MapLinkShowsThePointsAndATouchedOneItsTitle()
	{
		Run r = Page("page2a", "4.8 touch pct_0; 5 touch pct_1; 6 touch marker_1; 6.5 dump; 7 tap 540 1700", "7.5");
		string open = r.At("6.50"), closed = r.Last;
		Assert.Contains("marker_1 pos(58.2, 0.0, 35.9) scale(20.0, 1.0, 20.0): MeshFilter [mesh Cube], MeshRenderer [Unlit/Transparent _MainTex=icon2], BoxCollider, MapIconTouched", closed);
		Assert.Contains("map_icon_text pos(0.0, 0.0, 0.0) scale(1.3, 1.3, 1.0) rot(90.0, 0.0, 0.0): TextMesh [\"¥nIQ\" font F_zar", open);
		Assert.Contains("Map [inputs off]", open);
		Assert.Contains("Map [inputs on]", closed);
		Assert.DoesNotContain("map_icon", closed);
		r.Has("OpenURL http://assets.example/page2a\n").Lacks("LoadLevel rotate");
	}

	// Offline from the cache, a point's title with a Latin letter (page2a's, changed in the cache): the letter the glyph table lacks stays itself (as in Txt, test1 and test_Txt), not the glyph before it again.
	[Fact]
	public void MapTitleKeepsALetterTheGlyphTableLacks()
	{
		Run a = Page("page2a", "", "4.5");
		string page = Directory.GetFiles(a.File_("persistent/CacheJasonContent"), "*.641").Single(f => File.ReadAllText(f).Contains("موزه,پارک"));
		File.WriteAllText(page, File.ReadAllText(page).Replace("موزه,پارک", "موزه,پارک A"));
		Run r = new Run("1.5 found page2a; 2 touch tracker_touch_cube; 4.5 touch pct_1; 5.5 touch marker_1; 6 dump", "--scene", "main_test_1", "--seconds", "6", "--server", "127.0.0.1:1", "--data", a.Data);
		Assert.Contains("TextMesh [\"A#¥nIQ\" font F_zar", r.Last);
	}
}
