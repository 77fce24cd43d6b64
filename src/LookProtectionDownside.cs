using UnityEngine;

public class LookProtectionDownside : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Logs on each frame the renderer is about to be drawn by a camera, and can be used to check
	/// visibility.
	/// </summary>
	void OnWillRenderObject()
	{
		Debug.Log ("Visible");
	}
}
