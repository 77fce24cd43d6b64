/*
 * Activates each GameObject in GUI during Awake, before Start runs.
 */
using UnityEngine;

public class ActivateGUIOnPlay : MonoBehaviour {

	public GameObject[] GUI;

	void Awake()
	{
		foreach(GameObject g in GUI)
			g.SetActive (true);
	}
}
