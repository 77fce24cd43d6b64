/*
 * Toggles the MovieTexture shown in this object's RawImage: a playing movie is paused, and one
 * that is paused or stopped is played.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPauseInfoboxVideo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void playVideoClick()
	{
		Debug.Log ("playVideoClick()");

		if (GetComponent<RawImage>().mainTexture != null) {
			
			MovieTexture movTexture = GetComponent<RawImage>().mainTexture as MovieTexture;
			
			if (movTexture.isPlaying) {
				movTexture.Pause();
			}
			else
			{
				movTexture.Play();
			}

		}

	}

}
