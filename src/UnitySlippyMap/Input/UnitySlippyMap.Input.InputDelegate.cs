namespace UnitySlippyMap.Input
{
	/// <summary>
	/// Represents the method that will handle the slippy map input related events.
	/// </summary>
	public delegate void InputDelegate(Map map, bool wasInputInterceptedByGUI);
}
