using Xunit;

public class SplashTests
{
	[Fact]
	public void GrantedCopiesOfflineContentAndLoadsMainWhichShowsItWithNoServer()
	{
		Run r = new Run("1 dump; 2.5 dump; 5 tap 540 1040; 7 tap 169 1023", "--seconds", "10", "--server", "127.0.0.1:1");
		r.Has("DrawTexture (0,0,1080,1920) backpxl", "splash", "bg4", "next_btn", "permision_text", "LoadLevel main_test_1");
		Assert.Equal(4, Directory.GetFiles(r.File_("persistent/CacheJasonContent")).Length);
		Assert.True(File.Exists(r.File_("persistent/PDSJ0.PDSJ")));
		Assert.Contains("offlineMode", r.Last);
		Assert.Contains("Trackable_page2a", r.Last);
	}

	[Fact]
	public void RefusedSoonAfterThePageShowsSettingsPageWhoseExitQuits()
	{
		Run r = new Run("2.6 tap 540 1040; 6 dump; 7 tap 370 1040", "--seconds", "9", "--set", "permissions=refused");
		r.Has("no_permision_text", "perSet_btn", "Quit").Lacks("LoadLevel main_test_1");
	}
}
