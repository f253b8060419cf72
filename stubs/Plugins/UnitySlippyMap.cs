// Stand-in for the slippy map library's map component: only whether it takes input.
namespace UnitySlippyMap
{
	public class Map : UnityEngine.MonoBehaviour
	{
		public bool InputsEnabled = true;
		internal override string Describe() { return "inputs " + (InputsEnabled ? "on" : "off"); }
	}
}
