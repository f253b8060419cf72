using System.Text.RegularExpressions;
using Xunit;

public class TouchTweenTests
{
	static Run Script(string name, string seconds, string input = "") { return new Run(input, "--script", name, "--seconds", seconds); }

	// Play, seek by touching the bar (the hand tweens there), pause; the bench's 7 s tween stops its sound and goes.
	[Fact]
	public void SoundBenchesPlaySeekPauseAndStop()
	{
		Script("test_bench_sound", "3", "1 touch sound_box_0_play; 1.1 dump; 1.2 tap 694 962; 2 touch sound_box_0_pause")
			.Has("] play", "AudioSource [clip ac playing]", "sound_box_0_hand pos(10.0, -0.1, 98.2) scale(1.5, 1.5, 0.0): MeshFilter [mesh Cube], MeshRenderer [Diffuse _MainTex=], BoxCollider\n", "] pause", "[clip ac paused]");
		Script("sound_test_bench", "8", "6.9 dump").Has("AudioSource [clip ac playing], iTween", "[   7.03] ttt", "sound_0 pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): AudioSource [clip ac]\n");
	}

	// Next button, play (autoplay off), a swipe goes next, previous button, Home loads another level.
	[Fact]
	public void CfxSlideshowStepsByButtonsAndSwipe()
	{
		Run r = Script("CFX_Touch", "6.5", "1.5 tap 920 960; 2.7 dump; 2.8 tap 540 1240; 3 drag 300 500 800 500; 4.3 dump; 4.5 tap 160 960; 5.8 dump; 6 tap 1040 27");
		Assert.Equal(new[] { "slide2", "slide3", "slide2" }, Regex.Matches(r.Out, @"DrawTexture \(20[23],707,675,506\) (\w+)").Take(3).Select(m => m.Groups[1].Value));
		r.Has("(529,1232,25,25) play_btn", "tap 1040 27\n[   6.00] LoadLevel");
	}

	[Fact]
	public void CfxCameraCirclesAndFollowsADrag()
	{
		Script("CFX_Demo_RotateCamera", "4.5", "1 drag 200 500 800 500").Has("target2 pos(18.7, 10.0, 7.1)");
	}

	// A tap on the touch area toggles autoplay off; a swipe goes back, autoplay repeats it until a tap.
	[Theory]
	[InlineData("SlideShowTest")]
	[InlineData("SlideShowTest1")]
	public void SlideShowPrototypeTapPausesAutoplay(string script)
	{
		Script(script, "2", "1 touch SlideShow_0_Touch_Listener").Has("SlidShow On_TouchUp\n[   1.03] False", "_MainTex=slide0");
	}

	[Fact]
	public void OnTouchScript1SwipesAndAutoplaysUntilTapped()
	{
		Script("OnTouchScript1", "9", "1 drag 700 960 380 980; 2 dump; 5 tap 540 960")
			.Has("SlideShow_0_next pos(0.0, 0.0, 98.0)", "[   5.03] False", "\nSlideShow_0_prev pos(0.0, 0.0, 98.0)", "\nSlideShow_0_current pos(40.0, 0.0, 98.0)");
	}

	// A tap outside the slideshow leaves its autoplay on.
	[Fact]
	public void OnTouchScript1IgnoresTapsElsewhere()
	{
		Script("OnTouchScript1", "4", "1 tap 540 300").Lacks("] False").Has("SlideShow_0_current pos(40.0, 0.0, 98.0)");
	}

	[Fact]
	public void TweenTestsFinishMoveDestroyAndRotate()
	{
		Script("movingfinishedtest", "3", "1 dump").Has("mmm pos(-5.2, 0.0, 0.0) scale(1.0, 1.0, 1.0): movingfinishedtest, iTween", "[   2.53] MovingFinished", "mmm pos(100.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): movingfinishedtest\n");
		Script("destroyANDitween", "4").Lacks("pct_cube", "Exception");
		Assert.Single(Regex.Matches(Script("Bullet", "3", "1 dump").Has("Bullet pos(0.0, 0.0, 0.8)").Out, "Bullet pos"));
		Script("Rotate270Degree", "1").Has("Rotate270Degree pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0) rot(270.0, 0.0, 0.0): Rotate270Degree");
	}

	// The cube moves its three seconds, then the move's end destroys it.
	[Fact]
	public void DestroyANDitweenMovesThenDestroys()
	{
		Run r = Script("destroyANDitween", "4", "1.5 dump");
		Assert.Contains("pct_cube pos(96.4, 0.0, 0.0) scale(1.0, 1.0, 1.0): iTween\n", r.At("1.50"));
		Assert.DoesNotContain("pct_cube", r.Last);
	}

	// A touch start reaches every subscriber, the picked object only its own.
	[Fact]
	public void TouchTestsReportThePickedObject()
	{
		Run r = Script("touchTest", "3", "1 touch touchTest; 2 tap 100 100");
		Assert.Equal((2, 1), (Regex.Matches(r.Out, "7777 in touch start").Count, Regex.Matches(r.Out, "5555rt").Count));
		Script("printTouchedName", "2", "1 touch printTouchedName").Has("] *******  printTouchedName");
	}

	// A touch released over nothing prints no name and throws nothing.
	[Fact]
	public void PrintTouchedNameSkipsEmptySpace()
	{
		Script("printTouchedName", "2", "1 tap 100 100").Lacks("Exception", "*******");
	}
}
