using Microsoft.AspNetCore.Builder;
using Xunit;

public class ServerFixture : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port, so the real address is only known from App.Urls
	/// after StartAsync. posted.log goes to a fresh temp folder.
	/// </summary>
	public WebApplication App = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Directory.CreateTempSubdirectory("server-").FullName });
	public string Host;
	public ServerFixture() { App.StartAsync().Wait(); Host = new Uri(App.Urls.First()).Authority; }
	public void Dispose() { App.StopAsync().Wait(); }
}

// The main scene from the start to a tracked page, against the server stand-in (Down: a server that is down).
public class AppStartTests : IClassFixture<ServerFixture>
{
	const string Ok = "0.5 tap 169 1023", Down = "127.0.0.1:1";
	static string Www = Scenes.Root("stubs") + "/server/www/asset/";
	string host;
	public AppStartTests(ServerFixture s) { host = s.Host; }
	Run Main(string input, float seconds, params string[] more)
	{
		// Seconds are written in the invariant culture, so 0.5 stays "0.5" whatever the machine's
		// locale. The extra arguments follow the defaults, so a test's own --server or --data
		// comes later on the command line.
		return new Run(input, new[] { "--scene", "main_test_1", "--seconds", seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "--server", host }.Concat(more).ToArray());
	}

	[Fact]
	public void RunsAreCountedAndTheHelpShowsOnTheFirstThree()
	{
		string data = Main(Ok, 1).Data, counter = Path.Combine(data, "persistent/checkTripleRun.txt");
		Assert.Equal("1", File.ReadAllText(counter).Trim());
		// Against a down server, reusing the first run's folder, the counter reads 2, then 3, then
		// stays 3. focus_help shows on the runs that read 2 and 3 but not on the fourth.
		foreach ((string n, bool help) in new[] { ("2", true), ("3", true), ("3", false) })
		{
			Run r = Main("", 0.5f, "--server", Down, "--data", data);
			Assert.Equal(n, File.ReadAllText(counter).Trim());
			Assert.Equal(help, r.Out.Contains("focus_help"));
		}
	}

	[Fact]
	public void FirstRunIntroOkWritesSettingsAndStartsTheList()
	{
		// A static field outlives a run in this process, so it is zeroed first and only this run
		// can have set it to 307200.
		main1.Max_Cache_Size = 0;
		Run r = Main("0.3 dump; " + Ok, 1);
		r.Has("intro", "## here 222 :0");
		Assert.Equal(new[] { "300", "false" }, File.ReadAllLines(r.File_("persistent/ARCLoudData.txt")));
		Assert.Equal(307200, main1.Max_Cache_Size);
		Assert.DoesNotContain("intro", r.Last);
	}

	[Fact]
	public void DatasetListOnlineIsCachedThenUsedOfflineAndMissingShowsNoCache()
	{
		Run online = Main(Ok, 2);
		Assert.Equal(File.ReadAllText(Www + "json_data/demokey__166__0__ative_archive.php"), File.ReadAllText(online.File_("persistent/DSJ0.DSJ")));
		Assert.Equal(File.ReadAllText(Www + "json_data/demokey__166__1.php"), File.ReadAllText(online.File_("persistent/PDSJ0.PDSJ")));
		// Same data folder, server down: the cached lists alone must bring up offline mode and
		// page2a's target. A fresh folder with the server down gets noInternetNoCache instead.
		Run offline = Main("", 2, "--server", Down, "--data", online.Data);
		Assert.Contains("offlineMode", offline.Last);
		Assert.Contains("no_internet_icon", offline.Last);
		Assert.Contains("Trackable_page2a", offline.Last);
		Assert.Contains("noInternetNoCache", Main(Ok, 1.5f, "--server", Down).Last);
	}

	[Fact]
	public void DatasetsDownloadWithTheProgressBarIntoTheCache()
	{
		Run r = Main(Ok + "; 0.67 dump", 1);
		r.Has("downloading_text", ") number3", ") number2");
		// Single demands exactly one cached file per dataset, named by its number, an underscore
		// and a suffix, with the same bytes as served.
		foreach (string f in new[] { "1660", "1661", "1662" })
			Assert.Equal(File.ReadAllBytes(Www + "dataset/" + f + ".dat"), File.ReadAllBytes(Directory.GetFiles(r.File_("persistent/CacheJasonContent"), f + "_*.dat").Single()));
		Assert.Contains("externalPath[2]: " + r.File_("persistent/CacheJasonContent/1662_2.xml"), r.Out);
	}

	[Fact]
	public void DatasetsActivateAsNamedTargetsWithTitleAndTheUpdatePopupEveryThirdTime()
	{
		// startFromNotification is the setting that the Android stub's GetStartFromNotifeValue
		// handler reads.
		Run r = Main(Ok + "; 2 dump; 2.2 web close; 2.5 tap 540 960; 3 tap 1030 48; 3.5 tap 870 145; 4 web load_dataset dataset_number=0", 6, "--set", "startFromNotification=true");
		string first = r.Out.Substring(r.Out.IndexOf("== dump"));
		foreach (string t in new[] { "logo", "cover1", "page1a", "cover2", "page2a", "page2b" })
			Assert.Contains("Trackable_" + t + " pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0) rot(270.0, 0.0, 0.0): ImageTargetBehaviour [" + t + " NOT_FOUND], TrackableEventHandler", first);
		Assert.Contains("Label (181,0,717,97) \"" + PersianRenderer.RenderStr("شماره دوم") + "\"", first);
		Assert.Contains("new_update_available", first);
		Assert.Contains("UniWebView js get_content(\"[{", r.Out);
		// Splitting on the phrase and subtracting one counts its occurrences: two occurrences give
		// three pieces.
		Assert.Equal(2, r.Out.Split("new update available").Length - 1);
		Assert.DoesNotContain("new_update_available", r.Last);
		Assert.Single(r.Last.Split('\n'), l => l.StartsWith("PersistentObject"));
	}

	[Fact]
	public void ACachedDatasetThatFailsToLoadIsTriedOnceAndTheOthersAreSetUpOnce()
	{
		string data = Main(Ok, 1).Data;
		// Text that is not xml makes the Vuforia stub's DataSet.Load catch the parse failure and
		// return false for this dataset on the next run.
		File.WriteAllText(Path.Combine(data, "persistent/CacheJasonContent/1661_1.xml"), "broken");
		Run r = Main("", 1.5f, "--data", data);
		Assert.Single(r.Out.Split('\n'), l => l.Contains("Failed to load dataset"));
		Assert.Single(r.Out.Split('\n'), l => l.Contains("] _touched = false"));
		Assert.Equal(6, r.Last.Split('\n').Count(l => l.StartsWith("Trackable_")));
		Assert.DoesNotContain("Trackable_cover1", r.Last);
	}

	[Fact]
	public void FoundShowsTheTouchCubeLostHidesThePageAndFoundAgainRebuildsItFromMemoryAfterTheVirtualLoad()
	{
		Run r = Main(Ok + "; 2 tap 540 960; 2.5 found page2a; 2.6 dump; 3 touch tracker_touch_cube; 5 lost page2a; 5.5 dump; 6 found page2a; 6.1 dump; 7 dump", 9);
		Assert.Contains(") empty_box1", r.At("7.00"));
		Assert.NotEqual(r.At("6.10").Split('\n').First(l => l.EndsWith("full_box")), r.At("7.00").Split('\n').First(l => l.EndsWith("full_box")));
		r.Has("[page2a TRACKED], TrackableEventHandler\n  tracker_touch_cube pos(0.0, 0.0, 0.0) scale(200.0, 0.0, 300.0): MeshFilter [mesh Cube], MeshRenderer, BoxCollider, TrackerTouchedInFirst");
		string lost = r.Out.Substring(r.Out.IndexOf("dump at 5.50"));
		Assert.Contains("[page2a NOT_FOUND], TrackableEventHandler\n  parent_cube pos(-100.0, 0.0, 150.0) scale(1.0, 1.0, 1.0) rot(90.0, 0.0, 0.0): MeshFilter [mesh Cube], MeshRenderer [off", lost);
		Assert.Single(r.Out.Split("\n"), l => l.Contains("tracker_name: page2a"));
		// Two creat_elements lines are expected: one for the first find and one for the rebuild
		// after the second.
		Assert.Equal(2, r.Out.Split("] creat_elements").Length - 1);
		Assert.DoesNotContain("tracker_touch_cube", r.Last);
		Assert.Contains("pct_0", r.Last);
	}
}
