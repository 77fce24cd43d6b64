/*
 * While enabled, scrolls the material's main texture vertically at scrollSpeed per second;
 * setUVTapeOffset sets the horizontal offset and resetOffset sets both back to zero.
 */
using UnityEngine;

public class ScrollTex : MonoBehaviour {

	private float verticalOffset;

	private float globalTapeOffset;
	public float scrollSpeed = 0.7f;

	void Start () 
	{
		this.resetOffset();
	}

    public void setUVTapeOffset(float tapeOffset)
    {

        globalTapeOffset = tapeOffset;
        this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(globalTapeOffset, this.GetComponent<Renderer>().material.mainTextureOffset.y);
    }

    void Update () 
	{
        
        // Grows without wrapping: after 10 seconds at 0.7 the offset is 7.
        verticalOffset += Time.deltaTime * scrollSpeed;
		this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(globalTapeOffset, verticalOffset);
	}

	public void resetOffset()
	{
		this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f,0f);
		globalTapeOffset = 0f;
		verticalOffset = 0;
	}





}
