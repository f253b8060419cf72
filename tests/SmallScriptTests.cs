/*
 * Each test starts one script through Run for a second or two, optionally with timed input, and
 * checks fragments of the log it prints. Most cases need only a single substring; a few count
 * repeated lines or call a script's method directly once the run has finished.
 */
using Xunit;

public class SmallScriptTests
{
	/// <summary>
	/// Each row pairs a script name with a fragment that must appear somewhere in that script's
	/// log; the last row names a script that does not exist and expects the Player's error line
	/// instead.
	/// </summary>
	[Theory]
	[InlineData("printapppersist", "/persistent\n")]
	[InlineData("debuggfromandroid", "here on android")]
	[InlineData("assign_array_to_array_and_array_to_list", "] 1\n")]
	[InlineData("Start1", "/cache\"]")]
	[InlineData("gui_test", "DrawTexture (280,767,520,184) logo")]
	[InlineData("line_rrender", "LineRenderer [628 points (35.0, 0.0, 90.0)")]
	[InlineData("mesh_normal_update", "] (0.0, 1.0, 0.0)")]
	[InlineData("set_depth_of_cameras", "Camera [depth -10], set_depth_of_cameras")]
	[InlineData("oprnurl", "OpenURL \n")]
	[InlineData("main_tmp", "\"layer_1\":{\"type\":\"chart\"}")]
	[InlineData("MyExampleScript", "MyExampleScript pos(0.0, 0.0, 0.0) scale(1.0, 1.0, 1.0): MyExampleScript")]
	[InlineData("test_split_url", "split_url[split_url.Length-1]: dc62ea1f86ba68d2dc6ad17923d4b941.461")]
	[InlineData("SampleAppUIBox", "Error: no script SampleAppUIBox\n")]
	public void ScriptDoesWhatItsCommentSays(string script, string shown)
	{
		new Run("", "--script", script, "--seconds", "1").Has(shown);
	}

	[Fact]
	public void RamtestMakesTenObjects()
	{
		// Splitting on the marker yields one more piece than there are occurrences, so subtracting
		// one gives exactly ten created objects.
		Assert.Equal(10, new Run("", "--script", "ramtest", "--seconds", "1").Out.Split("New Game Object").Length - 1);
	}

	[Fact]
	public void HeldKeyWidensCircleAsItSpins()
	{
		// Holding UpArrow from 0.5 s must leave scale 2 on x and z and a rotation of 177 degrees
		// about y.
		new Run("0.5 key UpArrow 1", "--script", "creat_circle", "--seconds", "2").Has("Circle pos(0.0, 0.0, 0.0) scale(2.0, 1.0, 2.0) rot(0.0, 177.0, 0.0)");
	}

	// Typed Persian comes back joined and in visual order; the glyph prototypes build their text meshes.
	[Fact]
	public void PersianTextIsShaped()
	{
		// Shaped letters come first and the digits stay "12" after a space, which shows the
		// numbers keep their order while the word is reversed.
		string shaped = "\uFEE1\uFEFC\uFEB3 12";
		new Run("0.5 type 12 سلام", "--script", "Tester", "--seconds", "1").Has("TextArea (0,40,1080,40) \"" + shaped + "\"");
		new Run("0.5 type سلام", "--script", "RTL3DText", "--seconds", "1").Has("TextMesh [\"\uFEE1\uFEFC\uFEB3\"");
		new Run("", "--script", "test1", "--seconds", "1").Has("{\"txt_sample\":\"سلام دنیا\"}", "font F_NAZANI_0");
		new Run("", "--script", "test_Txt", "--seconds", "1").Has("txt_0 pos(0.0, 0.0, 98.0)", "Back_Ground_txt_0");
	}

	// A character the glyph table lacks (the default sentence's colon, a Latin letter) stays itself; test_Txt's text takes its red on its own material.
	[Fact]
	public void GlyphPrototypesKeepOtherCharactersAndColourTheirText()
	{
		new Run("", "--script", "test_Txt", "--seconds", "1").Has("#03:7#", "GUI/3D Text Shader _Color=RGBA(1.000, 0.000, 0.000, 1.000)");
		new Run("", "--script", "test1", "--seconds", "1");
		// FindObjectOfType returns the test1 instance created by the run on the line above, and
		// ReplaceChar must return plain Latin text unchanged.
		Assert.Equal("ab", UnityEngine.Object.FindObjectOfType<test1>().ReplaceChar("ab"));
	}
}
