/*
 * Plays a welding sequence as a coroutine. It hides the listed objects, pulses two ScrollTex
 * strips and moves MainDrive along y with iTween, then shows the objects again. There is a full
 * version with four raise, scroll and lower cycles, and a short version that only pulses the
 * strips with no drive movement. Both start methods call stopAnimation first, and it stops both
 * coroutines by name, so starting either one cancels the other and returns the drive to the
 * position saved in Start. Start must run first so that the cached ScrollTex references and the
 * saved position exist.
 */
using UnityEngine;
using System.Collections;

public class WeldControllerS : MonoBehaviour {

    public GameObject[] buttonsAndObjectsToHide;
    public GameObject MainDrive;
    public GameObject TopStrip;
    public GameObject BottomStrip;

    public bool animate;
    private ScrollTex topScroll;
    private ScrollTex bottomScroll;
    private float offset;
    private bool animPlaying;
    private Vector3 MainDriveStartPos;
    public float shortOpenAmount;
    /// <summary>
    /// Height of each MoveBy step along y; every +openAmount is later undone by -openAmount.
    /// </summary>
    public float openAmount = 0.3f;
    public GameObject rotationGroup;

    // Use this for initialization
    void Start()
    {
        topScroll = TopStrip.GetComponent<ScrollTex>();
        topScroll.enabled = false;
        bottomScroll = BottomStrip.GetComponent<ScrollTex>();
        bottomScroll.enabled = false;
        // Captures the drive's local position at startup as the point stopAnimation snaps back to.
        SavePositionTransform();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void startWeldAnimation()
    {
        stopAnimation();
        animate = true;
        StartCoroutine("WeldAnimation");
    }

    /// <summary>
    /// Also goes through stopAnimation, so a running full sequence is cancelled and the drive
    /// returned to its saved position before the short pulses start.
    /// </summary>
    public void startShortWeldAnimation()
    {
        stopAnimation();
        animate = true;
        StartCoroutine("ShortWeldAnimation");
    }

    void OnEnable()

    {

    }

    /// <summary>
    /// Public so the return point can be captured again after the drive is moved. Until Start calls
    /// it the field holds (0,0,0), and stopAnimation would snap the drive there.
    /// </summary>
    public void SavePositionTransform()
    {
        MainDriveStartPos = MainDrive.transform.localPosition;
    }

    public void stopAnimation()
    {
        Debug.Log("STOP WELD ANI C");
        animate = false;
        // Both names are stopped because either coroutine may be running. String-based
        // StopCoroutine only finds coroutines started by name, as both start methods do.
        StopCoroutine("WeldAnimation");
        StopCoroutine("ShortWeldAnimation");
        iTween.Stop(MainDrive);
        // Restores the position captured by SavePositionTransform rather than fixed coordinates.
        MainDrive.transform.localPosition = MainDriveStartPos;
        TopStrip.GetComponent<ScrollTex>().resetOffset();
        TopStrip.GetComponent<ScrollTex>().enabled = false;
        BottomStrip.GetComponent<ScrollTex>().resetOffset();
        BottomStrip.GetComponent<ScrollTex>().enabled = false;
        animPlaying = false;
    }

    /// <summary>
    /// Unlike stopAnimation, it neither stops coroutines nor moves the drive. It only halts tweens
    /// and resets and disables both strips, which is what the short sequence calls at its end.
    /// </summary>
    public void stopShortAnimation()
    {
        animate = false;
        iTween.Stop(MainDrive);
        TopStrip.GetComponent<ScrollTex>().resetOffset();
        TopStrip.GetComponent<ScrollTex>().enabled = false;
        BottomStrip.GetComponent<ScrollTex>().resetOffset();
        BottomStrip.GetComponent<ScrollTex>().enabled = false;
        animPlaying = false;
    }

    IEnumerator WeldAnimation()
    {
        Debug.Log("weld animation standanlage");
        if (animate) {
            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(false);
                }
            }

            TopStrip.GetComponent<ScrollTex>().resetOffset();
            BottomStrip.GetComponent<ScrollTex>().resetOffset();

            // The waits add up to 17.5 s: 1.5 s before the first raise, 2.5 s per cycle for tween,
            // pulse and pause, and 2 s between each of the four cycles.
            yield return new WaitForSeconds(1.0f);

            // top 1

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            // The following 1-second wait matches the 1-second tween, so the drive is fully raised
            // before the strips scroll.
            iTween.MoveBy(MainDrive, new Vector3(0, openAmount, 0), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            // The offset steps by a quarter per cycle (0.25, 0.5, 0.75, then 1.0 on the top
            // strip), so the strip texture advances between welds.
            topScroll.setUVTapeOffset(0.25f);
            bottomScroll.setUVTapeOffset(0.25f);

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            // The 2-second wait after this covers the 1-second lowering and a 1-second pause.
            iTween.MoveBy(MainDrive, new Vector3(0, -openAmount, 0), 1.0f);

            // bottom 1
            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(0.5f);
            bottomScroll.setUVTapeOffset(0.5f);

           
            iTween.MoveBy(MainDrive, new Vector3(0, openAmount, 0), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, -openAmount, 0), 1.0f);

            // 3

            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(0.75f);
            bottomScroll.setUVTapeOffset(0.75f);

            
            iTween.MoveBy(MainDrive, new Vector3(0, openAmount, 0), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, -openAmount, 0), 1.0f);

            // 4

            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(1.0f);
            bottomScroll.setUVTapeOffset(15.0f);

            
            iTween.MoveBy(MainDrive, new Vector3(0, openAmount, 0), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            // Nothing waits for this last lowering, so the objects are shown again while the drive
            // is still moving down. This sequence does not snap the drive to the saved position.
            iTween.MoveBy(MainDrive, new Vector3(0, -openAmount, 0), 1.0f);
            animPlaying = false;
            animate = false;

            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(true);
                }
            }
        } else {
            StopCoroutine("WeldAnimation");
        }
    }



    IEnumerator ShortWeldAnimation()
    {

        Debug.Log("short weld animation standanlage");
        if (animate) {
            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(false);
                }
            }

            // No initial delay here, unlike the full sequence, so scrolling starts in the same
            // frame the coroutine begins.
            TopStrip.GetComponent<ScrollTex>().resetOffset();
            BottomStrip.GetComponent<ScrollTex>().resetOffset();

            // top 1

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            // Disabling and re-enabling in the same frame leaves scrolling on without a gap. The
            // two pulses therefore form one 1-second scroll, with the offset jumping to 0.25
            // halfway through.
            topScroll.enabled = false;
            bottomScroll.enabled = false;

            // 2

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            topScroll.setUVTapeOffset(0.25f);
            bottomScroll.setUVTapeOffset(0.25f);

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;



            // The flags are cleared before the last second. stopShortAnimation then resets both
            // strip offsets and disables them, leaving the drive position as it is.
            animPlaying = false;
            animate = false;
            yield return new WaitForSeconds(1.0f);
            stopShortAnimation();

            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(true);
                }
            }
        } else {
            StopCoroutine("ShortWeldAnimation");
        }
    }
}
