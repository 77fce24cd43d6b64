/*
 * Shows Button 2.5 seconds after SetButtonActive is called, and only if GlobalVars reports no
 * active hotspot at that time.
 */
using UnityEngine;

public class ModelOverviewButton : MonoBehaviour {

	public GameObject x405Expl;
	public GameObject c305Expl;
	public GameObject Button;

	public GlobalVars globalVars;


	public void SetButtonActive()
	{

		Invoke ("ShowButton",2.5f);
	}

	private void ShowButton()
	{
		if (!globalVars.hasActiveHotspot ()) {
			this.Button.SetActive (true);
		}
	}

}
