using Xunit;

public class SplashTests
{
	[Fact]
	public void GrantedCopiesOfflineContentAndLoadsMainWhichShowsItWithNoServer()
	{
		Run r = new Run("1 dump; 2.5 dump; 5 tap 540 1040; 7 tap 169 1023", "--seconds", "10", "--server", "127.0.0.1:1");
		r.Has("DrawTexture (0,0,1080,1920) backpxl", "splash", "bg4", "next_btn", "permision_text", "LoadLevel main_test_1");
		// A grant copies exactly four files into CacheJasonContent and writes PDSJ0.PDSJ.
		Assert.Equal(4, Directory.GetFiles(r.File_("persistent/CacheJasonContent")).Length);
		Assert.True(File.Exists(r.File_("persistent/PDSJ0.PDSJ")));
		Assert.Contains("offlineMode", r.Last);
		Assert.Contains("Trackable_page2a", r.Last);
	}

	[Fact]
	public void ASecondTapOnThePermissionButtonAfterTheGrantShowsNoRefusal()
	{
		Run r = new Run("5 tap 540 1040; 5.2 tap 540 1040; 5.8 dump", "--seconds", "7", "--server", "127.0.0.1:1");
		// The second tap comes 0.2 s after the grant and must not bring up the refusal text.
		r.Has("LoadLevel main_test_1").Lacks("no_permision_text");
	}

	[Fact]
	public void RefusedSoonAfterThePageShowsSettingsPageWhoseSettingsPictureOpensTheAppsDetailsAndExitQuits()
	{
		Run r = new Run("2.6 tap 540 1040; 6 dump; 6.5 tap 708 1044; 7 tap 370 1040", "--seconds", "9", "--set", "permissions=refused");
		// The log line after the tap at 6.50 must be the package-name query, which shows that the
		// settings picture triggered it.
		r.Has("no_permision_text", "DrawTexture (603,1016,211,57) perSet_btn", "tap 708 1044\n[   6.50] Android currentActivity.getPackageName()", "startActivity(android.content.Intent)", "Quit").Lacks("LoadLevel main_test_1");
	}

	[Fact]
	public void PermissionsGrantedInThePhonesSettingsAreSeenOnReturnAndTheAppGoesOn()
	{
		Run r = new Run("2.6 tap 540 1040; 4 tap 708 1044; 4.5 resume; 5 dump; 5.5 resume permissions=granted", "--seconds", "8", "--server", "127.0.0.1:1", "--set", "permissions=refused");
		// The first resume carries no change, so the refusal page is still showing at 5.00; only
		// the second resume grants permission.
		Assert.Contains("no_permision_text", r.At("5.00"));
		r.Has("LoadLevel main_test_1");
		Assert.Equal(4, Directory.GetFiles(r.File_("persistent/CacheJasonContent")).Length);
	}
}
