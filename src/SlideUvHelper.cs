using UnityEngine;

public class SlideUvHelper : MonoBehaviour {

	[Range(0f,1f)]
	public float yOffset;
	[Range(0f,1f)]
	public float xOffset;

	
	/// <summary>
	/// The offset is written every frame, so changes to the sliders show live.
	/// </summary>
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(xOffset,yOffset);

	}

	
}
