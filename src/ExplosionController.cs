/*
 * Plays an exploded view for whichever of three models is showing. The main model shrinks away and
 * is deactivated, then the container of its part objects is activated and each part grows to full
 * size in turn; resetting reverses this. The Standanlage model shares the x405 parts, so
 * _explosionForStandanlage records which main model resetAnimation must bring back. Each parts
 * array needs at least one entry, since the container is found through the first entry's parent.
 */
using UnityEngine;
using System.Collections;

public class ExplosionController : MonoBehaviour {

	public GameObject[] obejctsAppearing_c305;
	public GameObject[] obejctsAppearing_x405;

	public GameObject[] buttonsAndObjectsToHide;

	public GameObject HotspotContainerToHide_c305;
	public GameObject HotspotContainerToHide_x405;
	public GameObject HotspotContainerToHide_Standanlage;

	public GameObject backButton;

	public GameObject mainModel_c305;
	public GameObject mainModel_x405;
	public GameObject mainModel_Standanlage;

	/// <summary>
	/// Set true by explode_Standanlage, and false by explode_x405 and reset_Standanlage.
	/// </summary>
	private bool _explosionForStandanlage = false;

	// Use this for initialization
	void Start () {
	
		foreach(GameObject g in obejctsAppearing_c305)
		{
			// Parts start nearly invisible so the explosion can grow them to scale 1.
			g.transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);
		}
		
		foreach(GameObject g in obejctsAppearing_x405)
		{
			g.transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startAnimation()
	{
		foreach(GameObject g in buttonsAndObjectsToHide)
		{
			g.SetActive(false);
		}

		// The model is chosen by which parent is active, checked in the order c305, x405,
		// Standanlage; only the first match explodes.
		if(mainModel_c305.transform.parent.gameObject.activeSelf)
		{
			Debug.Log ("EXPLODE 305");
			StartCoroutine(explode_c305());
		}

		else if(mainModel_x405.transform.parent.gameObject.activeSelf)
		{
			Debug.Log ("EXPLODE 405");
			StartCoroutine(explode_x405());
		}

		else if(mainModel_Standanlage.transform.parent.gameObject.activeSelf)
		{
			Debug.Log ("EXPLODE STANDANLAGE == X405");
			StartCoroutine(explode_Standanlage());
		}
	}

	public void resetAnimation()
	{
		foreach(GameObject g in buttonsAndObjectsToHide)
		{
			g.SetActive(true);
		}

		// Reset looks at which parts container is active, not at the main models, because the
		// explosion deactivated those.
		if(obejctsAppearing_c305[0].transform.parent.gameObject.activeSelf)
		{
			StartCoroutine(reset_c305());
			Debug.Log ("RESET 305");
		}

		else if(obejctsAppearing_x405[0].transform.parent.gameObject.activeSelf)
		{
			if(_explosionForStandanlage)
			{
				StartCoroutine(reset_Standanlage());
				Debug.Log ("RESET STANDANLAGE == X405");
			}
			else
			{
				StartCoroutine(reset_x405());
				Debug.Log ("RESET 405");
			}
			
		}
	}

	private IEnumerator explode_c305()
	{
		// Timeline: a 0.15 s pause, a 1 s shrink, then one part every 0.15 s. With 5 parts the
		// back button appears about 1.9 s after the start.
		yield return new WaitForSeconds(0.15f);

		HotspotContainerToHide_c305.SetActive(false);

		iTween.ScaleTo(mainModel_c305,new Vector3(0.00001f,0.00001f,0.00001f),1);

		yield return new WaitForSeconds(1.0f);

		// The model is deactivated only after its 1 s shrink has had time to finish.
		mainModel_c305.SetActive(false);

		obejctsAppearing_c305[0].transform.parent.gameObject.SetActive(true);

		
		foreach(GameObject g in obejctsAppearing_c305)
		{
			iTween.ScaleTo(g,new Vector3(1,1,1),1);
			yield return new WaitForSeconds(0.15f);
		}

		backButton.SetActive(true);
	}

	private IEnumerator explode_x405()
	{

		_explosionForStandanlage = false;

		yield return new WaitForSeconds(0.15f);

		HotspotContainerToHide_x405.SetActive(false);
		
		iTween.ScaleTo(mainModel_x405,new Vector3(0.00001f,0.00001f,0.00001f),1);
		
		yield return new WaitForSeconds(1.0f);
		
		mainModel_x405.SetActive(false);
		
		obejctsAppearing_x405[0].transform.parent.gameObject.SetActive(true);
		
		
		foreach(GameObject g in obejctsAppearing_x405)
		{
			iTween.ScaleTo(g,new Vector3(1,1,1),1);
			yield return new WaitForSeconds(0.15f);
		}
		
		backButton.SetActive(true);
	}

	private IEnumerator explode_Standanlage()
	{
		_explosionForStandanlage = true;

		yield return new WaitForSeconds(0.15f);

		HotspotContainerToHide_Standanlage.SetActive(false);
		
		iTween.ScaleTo(mainModel_Standanlage,new Vector3(0.00001f,0.00001f,0.00001f),1);
		
		yield return new WaitForSeconds(1.0f);
		
		mainModel_Standanlage.SetActive(false);
		
		// Shows the x405 parts container, since this model uses those parts.
		obejctsAppearing_x405[0].transform.parent.gameObject.SetActive(true);
		
		
		foreach(GameObject g in obejctsAppearing_x405)
		{
			iTween.ScaleTo(g,new Vector3(1,1,1),1);
			yield return new WaitForSeconds(0.15f);
		}
		
		backButton.SetActive(true);
	}

	private IEnumerator reset_c305()
	{
		backButton.SetActive(false);
		
		// Parts shrink one after another, 0.15 s apart, each over 1 s.
		foreach(GameObject g in obejctsAppearing_c305)
		{
			iTween.ScaleTo(g,new Vector3(0.00001f,0.00001f,0.00001f),1);
			yield return new WaitForSeconds(0.15f);
		}
		
		mainModel_c305.SetActive(true);
		
		iTween.ScaleTo(mainModel_c305,new Vector3(1,1,1),2f);
		
		// Hotspots return 1.2 s into the 2 s grow, and the parts container is hidden at the same
		// moment. With 4 parts the last shrink ends at 1.45 s and the container hides at 1.8 s.
		yield return new WaitForSeconds(1.2f);

		HotspotContainerToHide_c305.SetActive(true);
		
		obejctsAppearing_c305[0].transform.parent.gameObject.SetActive(false);
	}

	private IEnumerator reset_x405()
	{
		backButton.SetActive(false);
		
		foreach(GameObject g in obejctsAppearing_x405)
		{
			iTween.ScaleTo(g,new Vector3(0.00001f,0.00001f,0.00001f),1);
			yield return new WaitForSeconds(0.15f);
		}
		
		mainModel_x405.SetActive(true);
		
		iTween.ScaleTo(mainModel_x405,new Vector3(1,1,1),2f);
		
		yield return new WaitForSeconds(1.2f);
		
		HotspotContainerToHide_x405.SetActive(true);
		
		obejctsAppearing_x405[0].transform.parent.gameObject.SetActive(false);
	}

	private IEnumerator reset_Standanlage()
	{
		// Cleared at the start, so a later reset after an x405 explosion restores x405.
		_explosionForStandanlage = false;

		backButton.SetActive(false);
		
		foreach(GameObject g in obejctsAppearing_x405)
		{
			iTween.ScaleTo(g,new Vector3(0.00001f,0.00001f,0.00001f),1);
			yield return new WaitForSeconds(0.15f);
		}
		
		mainModel_Standanlage.SetActive(true);
		
		iTween.ScaleTo(mainModel_Standanlage,new Vector3(1,1,1),2f);
		
		yield return new WaitForSeconds(1.2f);
		
		HotspotContainerToHide_Standanlage.SetActive(true);
		
		obejctsAppearing_x405[0].transform.parent.gameObject.SetActive(false);
	}
}
