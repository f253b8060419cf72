using Xunit;

// The menu's pages, the notifications, the full-screen page, saving to the gallery and the services, in the main scene against the server stand-in.
public class MenuTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// Each fragment carries no time of its own and ends with "; ", so a caller writes the time in
	/// front and the next step after it, as in "3 " + Menu. Start is the intro's two taps, Menu the
	/// tap at the top-right corner and Save the dialog tap at (660,1050).
	/// </summary>
	const string Start = "0.5 tap 169 1023; 2.5 tap 540 960; ", Menu = "tap 1030 48; ", Save = "tap 660 1050; ";
	/// <summary>
	/// Folder of the files the server hands out, so tests can compare cached or saved copies byte
	/// for byte with the originals.
	/// </summary>
	static string Www = Scenes.Root("stubs") + "/server/www/asset/";
	/// <summary>
	/// posted is the log in the fixture's data folder where posted form bodies are found, read by
	/// the contact-form test.
	/// </summary>
	string host, posted;
	public MenuTests(ServerFixture s) { host = s.Host; posted = Path.Combine(s.App.Configuration["data"], "posted.log"); }
	Run Main(string input, float seconds, params string[] more)
	{
		// Seconds are formatted with the invariant culture so 4.5 is written "4.5" and not "4,5"
		// under a comma-decimal culture; the extra arguments in more are added after the defaults.
		return new Run(input, new[] { "--scene", "main_test_1", "--seconds", seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "--server", host }.Concat(more).ToArray());
	}
	/// <summary>
	/// The GUI dumps hold Persian titles in their rendered glyph form, so expected titles are
	/// passed through the same renderer before comparing.
	/// </summary>
	static string Fa(string s) { return PersianRenderer.RenderStr(s); }

	[Fact]
	public void ArchiveListMarksIssuesScrollsGoesBackAndDownloadsThePickedOne()
	{
		// The menu item at (870,145) opens the archive list, which the WindowsPlayer platform
		// draws with GUI calls that show in the dump. The drag scrolls it, Escape closes it, and
		// on the second opening the tap at y 1110 picks an issue to download.
		Run r = Main(Start + "3 " + Menu + "3.5 tap 870 145; 4 dump; 4.2 drag 540 1500 540 1300; 4.5 dump; 4.6 key Escape; 4.7 dump; 5 " + Menu + "5.5 tap 870 145; 6 tap 540 1110; 6.06 dump", 7, "--platform", "WindowsPlayer");
		// Rows are 124 px apart (1227, 1351, 1475), and each is a Button with its background, two
		// marker textures and a TextArea title.
		Assert.Contains("redLower\n  DrawTexture (209,1227,662,100) redHigher\n  DrawTexture (776,1227,83,100) bg2White\n  TextArea (209,1227,544,100) \"" + Fa("شماره دوم") + "\"\n  Button (209,1351,1568,100) \"\"\n  DrawTexture (209,1351,1568,100) bg\n  DrawTexture (764,1351,90,100) redLower\n  DrawTexture (776,1351,83,100) bg2White", r.At("4.00"));
		Assert.Contains("DrawTexture (776,1475,83,100) bg2\n  TextArea (209,1475,544,100) \"" + Fa("شماره ویژه"), r.At("4.00"));
		Assert.Contains("top_bar", r.At("4.70"));
		Assert.DoesNotContain("white_back", r.At("4.70"));
		// After the 200 px upward drag a row's button starts at y 1064.
		Assert.Contains("Button (209,1064,1568,100)", r.At("4.50"));
		r.Has("Main DataSet[2] Downloading");
		Assert.Contains("downloading_text", r.At("6.07"));
		// The picked issue's dataset xml is cached under its number with the "_1" suffix, and it
		// must equal the served file exactly.
		Assert.Equal(File.ReadAllBytes(Www + "dataset/1663.xml"), File.ReadAllBytes(r.File_("persistent/CacheJasonContent/1663_1.xml")));
		Assert.Contains("Label (181,0,717,97) \"" + Fa("شماره ویژه") + "\"", r.At("7.00"));
		Assert.Contains("Trackable_cover3", r.At("7.00"));
		Assert.Equal("1", File.ReadAllText(r.File_("persistent/checkTripleRun.txt")).Trim());
	}

	[Fact]
	public void ContactFormMailsTheServerAndReopensAndTheWebArchiveLoadsTheIssue()
	{
		// The menu item at (870,240) opens the contact form; the "web" steps feed the page's
		// messages to the web view. The form is opened twice, and the archive is reached through
		// its web page and its load_dataset message.
		Run r = Main(Start + "3 " + Menu + "3.5 tap 870 240; 4 web submit name=Ali email=a@b.c message=Hello; 4.5 web close; 5 " + Menu + "5.5 tap 870 240; 6 web close; 6.5 " + Menu + "7 tap 870 145; 7.5 web load_dataset dataset_number=2", 8);
		// The form's message field is posted as "text", together with the device udid.
		Assert.Contains("/mail.php name=Ali&email=a@b.c&text=Hello&udid=5a1e7c0ffee0d00d5a1e7c0ffee0d00d\n", File.ReadAllText(posted));
		r.Has("UniWebView js sendok_contactus(1)", "UniWebView js setArchiveData('شماره دوم,شماره اول,شماره ویژه','','1,1,0')", "UniWebView hide file:///android_asset/archive.html", "Main DataSet[2] Downloading");
		// Splitting on the text and subtracting one counts its occurrences: one show for each of
		// the two openings.
		Assert.Equal(2, r.Out.Split("UniWebView show file:///android_asset/index.html").Length - 1);
		Assert.True(File.Exists(r.File_("persistent/CacheJasonContent/1663_1.dat")));
		Assert.Contains("Label (181,0,717,97) \"" + Fa("شماره ویژه") + "\"", r.At("8.00"));
	}

	[Fact]
	public void NotificationPanelShowsTheServersListMarksOneReadAndRecounts()
	{
		// The icon at (48,48) opens the notification panel. The same id2 message is sent twice,
		// and nointernet brings up the alert that Has checks.
		Run r = Main(Start + "3 tap 48 48; 3.5 web id2; 3.6 web id2; 3.7 web nointernet; 4 web close", 4.5f);
		r.Has("UniWebView js get_content(\"[{\\\"id\\\":1,\\\"title\\\":\\\"شماره دوم منتشر شد\\\"", "UnityBridge.showAlert(خطا, برای مشاهده");
		// Only id 2 is stored as read, although it was sent twice.
		Assert.Contains("notife_ids=2\n", File.ReadAllText(r.File_("playerprefs.txt")));
		// The badge label shows the count still unread after the panel closes.
		Assert.Contains("Label (0,0,97,97) \"1\"", r.At("4.50"));
		Assert.DoesNotContain("UniWebView [", r.At("4.50"));
	}

	[Fact]
	public void ANotificationTappedWhileTheAppRunsOpensThePanelWithTheServersList()
	{
		// The inner run's data lets this run skip the intro, so the only step is the notification
		// at 2 s. The app loses focus first, as the logged "focusStatus: False" shows.
		Run r = Main("2 notification", 2.5f, "--data", Main(Start, 3).Data);
		r.Has("focusStatus: False", "notife_icon frm notication pressed", "UniWebView js get_content(\"[{\\\"id\\\":1,");
	}

	[Fact]
	public void FullScreenPageOpensFromTheHtml5BoxWithPreloaderAndBackButtonAndClosesAll()
	{
		// The full-screen button hides the box's page and shows a preloader (5.1). Next come the
		// full page with zero insets and a separate back-button web view (5.2). One web close
		// removes every web view.
		Run r = Main(Start + "3 found badge; 3.2 touch tracker_touch_cube; 5 touch Html5_ar_box0_fullWebButton; 5.1 dump; 5.2 dump; 5.5 web close", 6);
		Assert.Contains("box.html hidden", r.At("5.10"));
		Assert.Contains("preloader0", r.At("5.10"));
		Assert.Contains("UniWebView [http://assets.example/asset/html5/box.html shown insets 0,0,0,0 toolbar", r.At("5.20"));
		Assert.Contains("webview_back_btn pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): UniWebView [file:///android_asset/web_view_back_btn.html shown insets 1700,70,70,860 transparent", r.At("5.20"));
		Assert.DoesNotContain("UniWebView [", r.At("6.00"));
	}

	[Fact]
	public void SavesAskFirstThenDownloadIntoTheMediaFoldersAndShowTheOverlayForThreeSeconds()
	{
		// Three saves are made. For the slideshow, the first request is answered at (380,1050) and
		// the second with Save. The sound's timebar save comes with the page lost, and the video
		// save comes last.
		Run r = Main(Start + "3 found page2b; 3.2 touch tracker_touch_cube; 5 touch SlideShow_0_saveButton; 5.2 dump; 5.3 tap 380 1050; 5.5 touch SlideShow_0_saveButton; 5.8 " + Save + "8.9 dump; 9 dump; 9.1 tap 529 503; 9.3 " + Save
			+ "9.5 lost page2b; 9.6 found stamp; 9.7 touch tracker_touch_cube; 11.4 lost stamp; 11.5 tap 1060 1900; 11.8 " + Save + "12.1 found logo; 12.2 touch tracker_touch_cube; 14 touch Video_Save_Button0_saveButton", 14.1f);
		string m = r.File_("persistent/Magazine/");
		Assert.Contains("savePermisionTex", r.At("5.20"));
		Assert.Contains("savedSuccesfullyTex", r.At("8.90"));
		Assert.DoesNotContain("savedSuccesfullyTex", r.At("9.00"));
		// Order sorts the extensions, so the six saved files are checked by type without depending
		// on their names.
		Assert.Equal(new[] { ".jpg", ".jpg", ".mp3", ".mp4", ".png", ".wav" }, Directory.GetFiles(m).Select(Path.GetExtension).Order());
		foreach (string f in new[] { "voice.mp3", "box.wav", "s3.png" })
			Assert.Equal(File.ReadAllBytes(Www + "demokey/" + f), File.ReadAllBytes(Directory.GetFiles(m, "*" + Path.GetExtension(f)).Single()));
		// Only the two sounds are also copied to the sd-card folder, and each copy is announced to
		// the media library.
		Assert.Equal(new[] { ".mp3", ".wav" }, Directory.GetFiles(r.File_("sdcard/Magazine")).Select(Path.GetExtension).Order());
		Assert.Equal(2, r.Out.Split(".addFileToMediaLibrary(" + r.File_("sdcard/Magazine/")).Length - 1);
		Assert.Equal(3, Directory.GetFiles(r.File_("gallery/Magazine")).Length);
		r.Has("MainActivity.addVideoToGallery(" + m + "magazine_10a604a233da1d8022aaed4964f6e976.mp4)");
		Assert.Contains("savedSuccesfullyTex", r.At("14.10"));
	}

	// Off Android: the save component asks the Android plugin for no sd-card folder.
	[Fact]
	public void SavesOffAndroidMakeNoSdCardFolder()
	{
		// Lacks proves the plugin call never appears in the log, and the folder check proves
		// nothing was made.
		Run r = Main("", 0.2f, "--platform", "WindowsPlayer").Lacks("getSdCardRoot");
		Assert.False(Directory.Exists(r.File_("sdcard")));
	}

	[Fact]
	public void SettingsDefaultsAreSavedAndAutoUpdateClearsTheSchedules()
	{
		Run r = Main("", 0.2f);
		r.Has(".UnityBridge.clearAll()");
		// es2.txt holds key=value lines, as the settings test below edits; a first run writes 26
		// of them.
		Assert.Equal(26, File.ReadAllLines(r.File_("persistent/es2.txt")).Length);
	}

	[Fact]
	public void CacheFolderIsMadeAndTheCloudBarStaysHidden()
	{
		// The cache folder is made even when the server cannot be reached.
		Run r = Main("", 0.2f, "--server", "127.0.0.1:1");
		Assert.True(Directory.Exists(r.File_("persistent/CacheJasonContent")));
		r.Lacks("refresh_icon", "left_text");
	}

	// The rules under the jobs: the grid's current issue on its own row, the user's settings kept, the pages offline or given a bad number.
	[Fact]
	public void GridMarksTheCurrentIssueOnItsRow()
	{
		// With --archiveIsImage true the archive is a grid of covers; the tap at (460,920) picks
		// an issue, and the grid is opened again to see the marks.
		Run r = Main(Start + "3 " + Menu + "3.5 tap 870 145; 4 tap 460 920; 5.5 tap 540 960; 6 " + Menu + "6.5 tap 870 145", 7, "--platform", "WindowsPlayer", "--archiveIsImage", "true");
		Assert.Contains("DrawTexture (98,871,421,105) item_back\n  DrawTexture (109,906,35,35) tik_green\n  DrawTexture (406,874,108,99) cover2", r.At("7.00"));
		Assert.Contains("DrawTexture (98,747,421,105) item_back\n  DrawTexture (109,782,35,35) tik_purple\n  DrawTexture (406,750,108,99) cover0", r.At("7.00"));
	}

	[Fact]
	public void GridsBackAndCoversPickWhatTheyShow()
	{
		Run r = Main(Start + "3 " + Menu + "3.5 tap 870 145; 4 tap 244 1878; 4.5 " + Menu + "5 tap 870 145; 5.5 tap 924 800", 6, "--platform", "WindowsPlayer", "--archiveIsImage", "true");
		// Each expected text spans the input line and the next log line, so the logged name must
		// come right after that tap.
		r.Has("tap 244 1878\n[   4.00] back_btn\n", "tap 924 800\n[   5.50] menu_1\n");
		Assert.Contains("Label (181,0,717,97) \"" + Fa("شماره اول") + "\"", r.Last);
	}

	[Fact]
	public void SettingsTheUserChangedAreKeptAndAutoUpdateOffClearsNothing()
	{
		string data = Main("", 0.2f).Data, es2 = Path.Combine(data, "persistent/es2.txt");
		// Both values are flipped so that a run rewriting the defaults would show up in the
		// equality check below.
		File.WriteAllText(es2, File.ReadAllText(es2).Replace("is_autoupdate=True", "is_autoupdate=False").Replace("option2_checkbox=False", "option2_checkbox=True"));
		string before = File.ReadAllText(es2);
		Main("", 0.2f, "--data", data).Lacks("clearAll");
		Assert.Equal(before, File.ReadAllText(es2));
		// On WindowsPlayer no es2.txt is written at all.
		Assert.False(File.Exists(Main("", 0.2f, "--platform", "WindowsPlayer").File_("persistent/es2.txt")));
	}

	[Fact]
	public void OfflineTheFormsSayNoInternetThePanelGoesOfflineAndABadIssueNumberLoadsNothing()
	{
		string data = Main(Start, 2).Data;
		// The data comes from an online run that passed the intro, and this run is offline.
		// dataset_number=x is not a number, so no issue download may start.
		Run r = Main("1.5 tap 540 960; 2 " + Menu + "2.5 tap 870 240; 3 web submit name=a email=b message=c; 3.5 web close; 4 tap 48 48; 4.5 web close; 5 " + Menu + "5.5 tap 870 145; 6 web load_dataset dataset_number=x", 6.5f, "--server", "127.0.0.1:1", "--data", data);
		r.Has("js nointernet_contactus(1)", "js get_content(\"لطفا منتظر بمانید ...\")", "js offline()", "UniWebView hide file:///android_asset/archive.html");
		r.Lacks("LoadDownloadSelectedDataSet");
	}
}
