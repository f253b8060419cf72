// Stand-in for the AR sample's input controller: the flag its UI sets when a press lands on the GUI.
public static class InputController
{
	public static bool GUIInput;
}
