using System.Globalization;
using UnityEngine;
using Xunit;

// A page's sound, slideshow, video, 3D and HTML5 layers through the main scene: the intro's OK, the update popup closed, the page seen and touched (its layers are built at about 4.3 s).
public class LayerTests : IClassFixture<ServerFixture>
{
	string host;
	public LayerTests(ServerFixture s) { host = s.Host; }
	Run Page(string page, string input, float seconds) { return new Run("0.5 tap 169 1023; 2 tap 540 960; 2.5 found " + page + "; 3 touch tracker_touch_cube; " + input, "--scene", "main_test_1", "--seconds", seconds.ToString(CultureInfo.InvariantCulture), "--server", host); }
	// The page seen and touched again offline, its json in the cache of run a changed by edit first.
	static Run Offline(Run a, string page, Func<string, string> edit, string input, float seconds)
	{
		string file = Directory.GetFiles(a.File_("persistent/CacheJasonContent")).Single(f => File.ReadAllText(f) == File.ReadAllText(Scenes.Root("stubs") + "/server/www/asset/json/" + page + ".php"));
		File.WriteAllText(file, edit(File.ReadAllText(file)));
		return new Run("1.5 found " + page + "; 2 touch tracker_touch_cube; " + input, "--scene", "main_test_1", "--seconds", seconds.ToString(CultureInfo.InvariantCulture), "--server", "127.0.0.1:1", "--data", a.Data);
	}
	static string Log(Run r, params string[] starts) { return string.Join(",", r.Out.Split('\n').Where(l => starts.Any(s => l.Length > 10 && l.Substring(10).StartsWith(s))).Select(l => l.Substring(10))); }

	// The hidden sound starts after its 1 s delay and loops past its 0.5 s; the timebar GUI plays, pauses and seeks (with the page lost, as its 3D link box covers the screen).
	[Fact]
	public void BackgroundSoundPlaysLateAndLoopsAndItsTimebarPlaysPausesAndSeeks()
	{
		Run h = Page("page2b", "4.5 dump", 6);
		Assert.Contains("audio_container_0 pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): AudioSource [clip bgm loop]", h.At("4.50"));
		Assert.Contains("AudioSource [clip bgm playing loop]", h.At("6.00"));
		Run t = Page("stamp", "4.9 lost stamp; 5 tap 74 1873; 5.1 dump; 5.2 tap 74 1873; 5.5 tap 522 1873", 6.2f);
		Assert.Contains("AudioSource [clip voice playing], GUITimebarController", t.At("5.10"));
		Assert.Contains("DrawTexture (0,1826,148,94) pause", t.At("5.10"));
		foreach (string s in new[] { "AudioSource [clip voice paused]", "(148,1870,374,7) progress_line_sound", "(522,1856,35,35) hand_sound", "(0,1826,148,94) play" }) Assert.Contains(s, t.At("6.20"));
	}

	// A drag on the timebar seeks the stopped box without playing it; its button plays and pauses.
	[Fact]
	public void SoundBoxSeeksByDragAndItsButtonPlaysAndPauses()
	{
		Run r = Page("page2b", "5 drag 280 503 370 503; 6 dump; 6.5 touch sound_box_0_play_pause; 6.6 dump; 7 touch sound_box_0_play_pause", 7.1f);
		foreach ((string t, string state, string tex) in new[] { ("6.00", "paused", "play"), ("6.60", "playing", "pause"), ("7.10", "paused", "play") })
		{
			Assert.Contains("AudioSource [clip box " + state + "]", r.At(t));
			Assert.Contains("_MainTex=" + tex + "], play_pause_button_touch", r.At(t));
		}
		Assert.Contains("sound_box_0_hand pos(0.2, 0.0, 0.0)", r.At("6.00"));
	}

	// A drag released off the box seeks nothing, and the hand still follows the sound that plays next.
	[Fact]
	public void SoundBoxDragReleasedOffItLeavesTheHandFollowingTheSound()
	{
		Run r = Page("page2b", "5 drag 280 503 280 1900; 6.5 touch sound_box_0_play_pause; 6.7 dump", 6.7f);
		Assert.Contains("sound_box_0_hand pos(-0.2, 0.0, 0.0)", r.At("6.70"));
	}

	// Autoplay every 3 s, a right drag goes next, a left one previous, a tap pauses; each slot keeps its own picture.
	[Fact]
	public void SlideshowAutoplaysSwipesAndPausesOnTap()
	{
		Run r = Page("page2b", "12 drag 350 1000 520 940; 14 drag 520 940 350 1000; 16 touch SlideShow_0_Touch_Listener", 20);
		Assert.Equal("if 3,if 1,input: drag 350 1000 520 940,if 2,input: drag 520 940 350 1000,GoPrev,input: touch SlideShow_0_Touch_Listener,False", Log(r, "if ", "input: drag", "GoPrev", "input: touch S", "False"));
		r.Has("[   8.43] if 3", "[  11.43] if 1");
		Assert.Equal("s1(Clone),s3(Clone),s2(Clone)", string.Join(",", UnityEngine.Object.FindObjectOfType<OnTouchScript>().tmp_obj.Select(g => g.GetComponent<Renderer>().material.mainTexture.name)));
	}

	// A fade-in set while the entry is off (page2b's slideshow changed in the cache) leaves the slides seen.
	[Fact]
	public void SlideshowWithAFadeInButNoEntryIsSeen()
	{
		Run r = Offline(Page("page2b", "", 4), "page2b", j => j.Remove(j.LastIndexOf("\"twn_1\":1") + 8, 1).Insert(j.LastIndexOf("\"twn_1\":1") + 8, "0"), "", 5);
		Assert.Contains("SlideShow_0_current pos(0.0, 0.0, 12.0) scale(100.0, 60.0, 1.0): Sprite35, MeshFilter [mesh ], MeshRenderer [Custom/newTransparentDiffuse _Color=RGBA(1.000, 1.000, 1.000, 1.000) _MainTex=s1(Clone)]", r.Last);
	}

	// The autoplay video hides its icon, plays and replays at its end; the chroma-key video gets the shader values, as the tuning panel does.
	[Fact]
	public void VideoAutoplaysWithoutIconLoopsAndSetsChromaKey()
	{
		Run r = Page("logo", "", 10);
		string d = r.At("10.00"), v = "CacheJasonContent/10a604a233da1d8022aaed4964f6e976.mp4";
		Assert.Contains("Icon pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [off ", d);
		Assert.Contains("[Unlit/Transparent Chroma _MaskCol=RGBA(0.000, 1.000, 0.000, 1.000) _Sensitivity=0.3 _Smooth=0.1]", d);
		Assert.Contains("chroma.mp4 READY]\n      Icon pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [Legacy", d);
		r.Has(v + ": PLAYING at 0", "VIDEO REACHED_END\n", v + " PLAYING]");
		Assert.Equal(2, r.Out.Split(v + ": PLAYING at 0").Length - 1);
		new Run("0.5 tap 100 200; 0.7 tap 100 1200", "--script", "VideoChromaSet", "--seconds", "1").Has("[Diffuse _MaskCol=RGBA(0.039, 0.000, 0.000, 0.000) _Sensitivity=0.05 _Smooth=0]");
	}

	// The model from its bundle, textured and scaled, loop animation and an unseen link box, shown by its move-in and hidden after its move-out.
	[Fact]
	public void Model3DMovesInShownAndOutHidden()
	{
		Run r = Page("stamp", "5.5 dump", 8);
		Assert.Contains("model_3D_parent_0 pos(50.0, -40.0, 0.0) scale(1000.0, 1000.0, 1000.0) rot(270.0, 0.0, 0.0): Model3DItweenGmoTarget, iTween\n      model3D_0 pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [Diffuse _Color=RGBA(1.000, 1.000, 1.000, 0.000) _MainTex=robot_tex(Clone)], BoxCollider, Animation [stopped Loop]\n        Arm pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [Diffuse _Color=RGBA(1.000, 1.000, 1.000, 1.000) _MainTex=robot_tex(Clone)]", r.At("5.50"));
		Assert.Contains("model_3d_box_collider_0 pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0) rot(90.0, 0.0, 0.0): MeshFilter [mesh Cube], BoxCollider, LinkButton", r.At("5.50"));
		Assert.Contains("model_3D_parent_0 pos(-70.0, -40.0, 0.0) scale(1000.0, 1000.0, 1000.0) rot(270.0, 0.0, 0.0): Model3DItweenGmoTarget\n      model3D_0 pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [off Diffuse", r.At("8.00"));
		Assert.Contains("Robot(Clone) pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MeshFilter, MeshRenderer [off], BoxCollider [off], Animation", r.At("8.00"));
	}

	// A model with an entry but no move-in (stamp's, changed in the cache) stands at its place.
	[Fact]
	public void Model3DWithAnEntryButNoMoveInStandsAtItsPlace()
	{
		Run r = Offline(Page("stamp", "", 4), "stamp", j => j.Replace("\"movein\":1", "\"movein\":0"), "4 dump", 4);
		Assert.Contains("model_3D_parent_0 pos(50.0, -40.0, 0.0)", r.At("4.00"));
	}

	// The page on the box's texture takes taps; its button opens the full-screen view; a rebuilt page gives its views to the new touch manager.
	[Fact]
	public void Html5BoxShowsThePageTakesTapsAndOpensFullScreen()
	{
		Run r = Page("badge", "5 touch Html5_ar_box_0; 5.5 lost badge; 6 found badge; 8 touch Html5_ar_box0_fullWebButton", 9);
		const string url = "http://assets.example/asset/html5/box.html";
		r.Has("EasyWebViewCtrl " + url + " touched at 600,600", "_MainTex=" + url + "], BoxCollider, EasyWebViewCtrl", "Html_test2, UniWebView [" + url + " shown");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<WebViewTouchManager>().m_srcWebView);
	}
}
