/*
 * Declares a view contract: load, unload, and update UI by a flag.
 */
using UnityEngine;

public interface ISampleAppUIView
{
	void LoadView();
	void UnLoadView();
	
	void UpdateUI(bool tf);
}
