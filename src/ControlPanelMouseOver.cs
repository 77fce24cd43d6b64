/*
 * Shows the first child while the mouse is over this object's collider, and hides it on exit.
 */
using UnityEngine;

public class ControlPanelMouseOver : LanguageChangeObject {

	void OnMouseEnter () 
	{ 
		if(this.transform.GetChild(0) != null)
			this.transform.GetChild(0).gameObject.SetActive(true);
  	} 
	
 	void OnMouseExit () 
	{ 
		if(this.transform.GetChild(0) != null)
			this.transform.GetChild(0).gameObject.SetActive(false);
	}
}
