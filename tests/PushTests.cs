/*
 * Runs the Player's MainScene and TestMain scripts against an in-process Server and checks what
 * reaches it: the lines the server appends to posted.log and the marker files the Player writes
 * under persistent. A second test points at an address with nothing listening and expects error
 * lines and no markers. MainScene.submit_to_server is static and survives between runs, so a test
 * that depends on it resets it first.
 */
using Xunit;

public class PushTests
{
	[Fact]
	public async Task TokenAndDeviceInfoReachServerOnceAndTestScreenRegisters()
	{
		string dir = Directory.CreateTempSubdirectory("server-").FullName, log = Path.Combine(dir, "posted.log");
		var app = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", dir });
		await app.StartAsync();
		try
		{
			string server = new Uri(app.Urls.First()).Authority, reg = "/RegisterDeviceIDtoDB.php user=5a1e7c0ffee0d00d5a1e7c0ffee0d00d&OS=android&regID=";
			Run r = new Run("", "--script", "MainScene", "--seconds", "2", "--server", server);
			// Exactly two registration lines, in this order: one carrying the token and one with
			// an empty regID, both followed by the same device fields.
			Assert.Equal(new[] { reg + "token-5a1e7c0ffee0d00d5a1e7c0ffee0d00d&processorCount=8&deviceModel=Phone Model X&processorType=ARMv7 VFPv3 NEON", reg + "&processorCount=8&deviceModel=Phone Model X&processorType=ARMv7 VFPv3 NEON" }, File.ReadAllLines(log));
			Assert.Equal("Reg2", File.ReadAllText(r.File_("persistent/smgroup_data2.txt")).Trim());
			Assert.Equal("Reg", File.ReadAllText(r.File_("persistent/smgroup_data3.txt")).Trim());
			// The test screen: register, then a local message whose delay goes into the Time field tapped (not into Title).
			Run t = new Run("1 tap 100 150; 2 tap 100 450; 3 tap 100 600; 3.1 dump; 3.2 tap 490 750; 3.4 type 10; 3.6 tap 100 300", "--script", "TestMain", "--seconds", "4", "--server", server);
			// The log prints a dump at 3.1 as "3.10".
			Assert.Contains("\"Log: OnRegisterPushSucceeded ID: token-5a1e7c0ffee0d00d5a1e7c0ffee0d00d\"", t.At("3.10"));
			Assert.Contains("TextArea (340,150,300,100) \"\"\n", t.Last);
			Assert.Contains("Label (690,500,800,400) \"Log: title:  , Msg:  , ntime: 10\"", t.Last);
			// MainScene added one token line, so the TestMain run must have added two.
			Assert.Equal(3, File.ReadAllLines(log).Count(l => l.Contains("regID=token-")));
		}
		finally { await app.StopAsync(); }
	}

	[Fact]
	public void NoReplyWritesNoMarker()
	{
		MainScene.submit_to_server = 0; // a TestMain run leaves it set: its scene has no MainScene to write the marker
		// Port 1 on loopback has no listener, so both requests fail.
		Run r = new Run("", "--script", "MainScene", "--seconds", "2", "--server", "127.0.0.1:1");
		r.Has("Error while send register notification", "ERROR Sending Device Info");
		Assert.False(File.Exists(r.File_("persistent/smgroup_data3.txt")) || File.Exists(r.File_("persistent/smgroup_data2.txt")));
	}
}
