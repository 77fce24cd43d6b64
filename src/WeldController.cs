/*
 * Plays a scripted weld sequence: the top arm rotates open and closed through iTween while both
 * strip textures scroll in short bursts and step their horizontal offset. startWeldAnimation
 * parents both joints to the top arm and starts the coroutine. stopAnimation halts it, restores
 * the arm's start rotation, resets and disables both strips and returns the joints to their
 * parents.
 */
using UnityEngine;
using System.Collections;

public class WeldController : MonoBehaviour {

    public GameObject[] buttonsAndObjectsToHide;

    public bool animate;

    public float openAmount = 0.01f;
    public float openSpeed = 0.5f;

    public GameObject TopArm;
    public GameObject BottomArm;


	public GameObject TopStrip;
    public GameObject BottomStrip;

	public GameObject  Joint1;
	public GameObject  Joint2;

	public GameObject  Joint1Parent;
	public GameObject  Joint2Parent;

    Quaternion startRotationTopArm;

	ScrollTex topScroll;
	ScrollTex bottomScroll;

    // Use this for initialization
    void Start () {



		// ScrollTex scrolls on every Update, so it starts disabled; the sequence scrolls only by
		// enabling it for half-second windows.
		topScroll = TopStrip.GetComponent<ScrollTex>();
		topScroll.enabled = false;
		bottomScroll = BottomStrip.GetComponent<ScrollTex>();
		bottomScroll.enabled = false;

        // Saved so stopAnimation can restore the arm even when it is stopped in the middle of a
        // rotation.
        startRotationTopArm = TopArm.transform.localRotation;
    }


	public void stopAnimation()
	{
		animate = false;
		// Stopping by name works because startWeldAnimation starts the coroutine with its name
		// string.
		StopCoroutine("WeldAnimation");
		// Cancels any running rotation tween before the rotation is restored, so the tween cannot
		// keep turning the arm afterwards.
		iTween.Stop(TopArm);
		TopArm.transform.localRotation = startRotationTopArm;
		TopStrip.GetComponent<ScrollTex>().resetOffset();
		TopStrip.GetComponent<ScrollTex>().enabled = false;
		BottomStrip.GetComponent<ScrollTex>().resetOffset();
		BottomStrip.GetComponent<ScrollTex>().enabled = false;
		animPlaying = false;
		Joint1.transform.SetParent(Joint1Parent.transform);
		Joint2.transform.SetParent(Joint2Parent.transform);

	}


    // Update is called once per frame
    void Update () {

    }


	public void startWeldAnimation()
	{
		animate = true;

		Joint1.transform.SetParent(TopArm.transform);
		Joint2.transform.SetParent(TopArm.transform);


		StartCoroutine("WeldAnimation");
	}

	bool animPlaying = false;

    /// <summary>
    /// Each cycle scrolls for 0.5 s, rotates open by openAmount over 1 s, scrolls again and then
    /// closes. There are four openings and four equal closings, so the arm ends at its start angle.
    /// </summary>
    IEnumerator WeldAnimation()
    {
        if (animate)
        {

			if (buttonsAndObjectsToHide != null) {
            	foreach (GameObject g in buttonsAndObjectsToHide) {
					g.SetActive (false);
            	}
			}

			TopStrip.GetComponent<ScrollTex>().resetOffset();
			BottomStrip.GetComponent<ScrollTex>().resetOffset();

            yield return new WaitForSeconds(1.0f);

			topScroll.enabled = true;
			bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);
            topScroll.enabled = false;
            bottomScroll.enabled = false;

			iTween.RotateBy (TopArm, new Vector3 (-openAmount, 0, 0), 1f);



			yield return new WaitForSeconds(1.0f);

			topScroll.enabled = true;
			bottomScroll.enabled = true;

			// The horizontal tape offset moves on by a quarter of the texture after each cycle.
			topScroll.setUVTapeOffset (0.25f);
			bottomScroll.setUVTapeOffset (0.25f);

			yield return new WaitForSeconds(0.5f);
			topScroll.enabled = false;
			bottomScroll.enabled = false;

			yield return new WaitForSeconds(1.0f);

			iTween.RotateBy (TopArm, new Vector3 (openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(2.0f);

			topScroll.setUVTapeOffset (0.5f);
			bottomScroll.setUVTapeOffset (0.5f);

			iTween.RotateBy (TopArm, new Vector3 (-openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(1.0f);

			topScroll.enabled = true;
			bottomScroll.enabled = true;

			yield return new WaitForSeconds(0.5f);
			topScroll.enabled = false;
			bottomScroll.enabled = false;

			yield return new WaitForSeconds(1.0f);

			iTween.RotateBy (TopArm, new Vector3 (openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(2.0f);

			topScroll.setUVTapeOffset (0.75f);
			bottomScroll.setUVTapeOffset (0.75f);

			iTween.RotateBy (TopArm, new Vector3 (-openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(1.0f);

			topScroll.enabled = true;
			bottomScroll.enabled = true;

			yield return new WaitForSeconds(0.5f);
			topScroll.enabled = false;
			bottomScroll.enabled = false;

			yield return new WaitForSeconds(1.0f);

			iTween.RotateBy (TopArm, new Vector3 (openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(2.0f);

			topScroll.setUVTapeOffset (1.0f);
			bottomScroll.setUVTapeOffset (15f);

			iTween.RotateBy (TopArm, new Vector3 (-openAmount, 0, 0), 1f);

			yield return new WaitForSeconds(1.0f);

			topScroll.enabled = true;
			bottomScroll.enabled = true;

			yield return new WaitForSeconds(0.5f);
			topScroll.enabled = false;
			bottomScroll.enabled = false;

			yield return new WaitForSeconds(1.0f);

			iTween.RotateBy (TopArm, new Vector3 (openAmount, 0, 0), 1f);

			// The hidden objects come back only when the whole sequence finishes; stopAnimation
			// does not show them again.
			animPlaying = false;
			animate = false;
			if (buttonsAndObjectsToHide != null) {

				foreach (GameObject g in buttonsAndObjectsToHide) {
					g.SetActive (true);
				}
			}
        }
        else
        {
            StopCoroutine(WeldAnimation());
        }
    }
}
