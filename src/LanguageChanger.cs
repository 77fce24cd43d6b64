using UnityEngine;

/// <summary>
/// This component has no behaviour; its callbacks are empty.
/// </summary>
public class LanguageChanger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
