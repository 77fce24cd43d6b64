/*
 * Flips each model's active state, so two models that start in opposite states swap which one is
 * visible.
 */
using UnityEngine;

public class ToggleModels : MonoBehaviour {

	public GameObject Model1;
	public GameObject Model2;
		
	public void toggleModel()
	{	
		Debug.Log ("TOGGLE MODELS");
		Model1.SetActive(!Model1.activeSelf);
		Model2.SetActive(!Model2.activeSelf);
	}

}
