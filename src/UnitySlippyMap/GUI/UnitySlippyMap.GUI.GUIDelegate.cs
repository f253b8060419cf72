namespace UnitySlippyMap.GUI
{
	/// <summary>
	/// Represents the method that will handle the GUI related events.
	/// </summary>
	public delegate bool GUIDelegate(Map map);
}
