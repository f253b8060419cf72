using UnityEngine;
using Xunit;

public class ArVideoTests
{
	static Run WithServer(string input, params string[] args)
	{
		var app = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Directory.CreateTempSubdirectory("server-").FullName });
		app.StartAsync().Wait();
		try { return new Run(input, args.Concat(new[] { "--server", new Uri(app.Urls.First()).Authority }).ToArray()); }
		finally { app.StopAsync().Wait(); }
	}

	// The page found starts the autoplay video; at its end the loop plays it again; the other script starts it itself.
	[Fact]
	public void VideoAutoplaysOnFoundAndLoops()
	{
		new Run("2 found page; 3 lost page", "--script", "FENNERENVideoLoop", "--seconds", "13")
			.Has("[   0.03] video ", "video.mp4: READY", "[   2.00] video ", "[   7.00] video ", "mp4: REACHED_END at 5\n[   7.00] f [22] VIDEO REACHED_END\n[   7.00] video ", "[  12.00] f [22]", "ImageTarget pos(0.0, 0.0, 390.0) scale(1.0, 1.0, 1.0) rot(270.0, 0.0, 0.0): ImageTargetBehaviour [page NOT_FOUND]")
			.Lacks("Exception");
		new Run("", "--script", "FENNERENVideoAutoPlay", "--seconds", "7").Has("[   1.03] video ", "mp4: PLAYING at 0\n[   1.03] f [21]: 333", "[   6.03] video ");
	}

	// The prototypes fetch the video into the cache and put the prefab under the page; a file missing when opened, or not an MP4, gives ERROR.
	[Fact]
	public void PrototypesDownloadAndOpenVideo()
	{
		WithServer("2 found page", "--script", "video_vofuria_test2", "--seconds", "3").Has("CacheJasonContent/vvv.mp4: READY", "    new_video_prefab_0 pos(1.0, 1.0, 1.0)", "exist?: True").Lacks("Exception");
		WithServer("", "--script", "video_vofuria_test1", "--seconds", "3").Has("3: 20", "CacheJasonContent/vvv.mp4 ERROR]", "/mnt/sdcard/vvv.mp4 ERROR]").Lacks("Exception");
		new Run("", "--script", "video_vofuria_test2", "--seconds", "3").Has("3: 0", "CacheJasonContent/vvv.mp4: ERROR");
		new Run("", "--script", "Video1", "--seconds", "1").Has("  new_video_prefab_2 pos(0.0, 0.0, 0.0) scale(0.1, 0.1, 0.1)", "10a604a233da1d8022aaed4964f6e976.mp4 ERROR]").Lacks("Exception");
	}

	// A failed download is not cached, so the next start fetches the video again.
	[Theory]
	[InlineData("video_vofuria_test1")]
	[InlineData("video_vofuria_test2")]
	public void PrototypesCacheNoFailedDownload(string script)
	{
		string data = new Run("", "--script", script, "--seconds", "1", "--server", "127.0.0.1:1").Lacks("Exception").Data;
		WithServer("", "--script", script, "--seconds", "1", "--data", data).Has("is NOT in cache", "3: 20");
	}

	// The container keeps the AR camera's background and texture-buffer cameras.
	[Fact]
	public void CameraContainerKeepsArCameras()
	{
		new Run("", "--script", "CameraContainer", "--seconds", "1");
		Camera[] cams = UnityEngine.Object.FindObjectOfType<CameraContainer>()._cam;
		Assert.Equal(new[] { "BackgroundCamera(Clone)", "TextureBufferCamera" }, cams.Take(2).Select(c => c.name));
	}
}
