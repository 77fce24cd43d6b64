/*
 * Drives a scripted welding sequence as a coroutine. It hides the listed objects, then runs four
 * cycles. Each cycle pulses the ScrollTex components on two strips for half a second and moves
 * MainDrive out and back along z with iTween, and the strip texture offset steps forward between
 * cycles. Start caches and disables both ScrollTex components, and the coroutine works through
 * those cached references. startWeldAnimation always runs stopAnimation first, so a restart begins
 * from a reset drive and reset strip offsets rather than mid-sequence.
 */
using UnityEngine;
using System.Collections;

public class WeldControllerC : MonoBehaviour {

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
    /// <summary>
    /// Distance of each iTween step along z. Every forward move is later matched by a move of
    /// -openAmount, so with 0.3 the drive goes 0.3 out and 0.3 back per cycle.
    /// </summary>
    public float openAmount = 0.3f;
    public GameObject rotationGroup;

    // Use this for initialization
    void Start()
    {
        topScroll = TopStrip.GetComponent<ScrollTex>();
        // Scrolling stays off until the coroutine switches it on in half-second pulses.
        topScroll.enabled = false;
        bottomScroll = BottomStrip.GetComponent<ScrollTex>();
        bottomScroll.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void startWeldAnimation()
    {
        // Resetting first keeps two copies of the sequence from running at once and clears any
        // leftover tween and offset state.
        stopAnimation();
        animate = true;
        // Started by name so that the string-based StopCoroutine in stopAnimation can find and
        // halt it.
        StartCoroutine("WeldAnimation");
    }

    void OnEnable()

    {
        MainDrive.transform.position.Set(-0.655f, -2.222898f, -0.2070229f);
    }

    public void stopAnimation()
    {
        Debug.Log("STOP WELD ANI C");
        animate = false;
        StopCoroutine("WeldAnimation");
        // Halts any MoveBy tween still in flight before the drive is snapped back to its fixed
        // local position; otherwise the tween would keep moving it afterwards.
        iTween.Stop(MainDrive);
        MainDrive.transform.localPosition = new Vector3(-0.655f, -2.222898f, -0.2070229f);
        // Fetched through GetComponent rather than the cached fields, so this reset does not read
        // the references that Start sets.
        TopStrip.GetComponent<ScrollTex>().resetOffset();
        TopStrip.GetComponent<ScrollTex>().enabled = false;
        BottomStrip.GetComponent<ScrollTex>().resetOffset();
        BottomStrip.GetComponent<ScrollTex>().enabled = false;
        animPlaying = false;
    }

    IEnumerator WeldAnimation()
    {

        // startWeldAnimation sets animate to true just before starting the coroutine, so the else
        // branch runs only if it is started with animate false.
        if (animate) {
            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(false);
                }
            }

            TopStrip.GetComponent<ScrollTex>().resetOffset();
            BottomStrip.GetComponent<ScrollTex>().resetOffset();
            MainDrive.transform.localPosition.Set(-0.655f, -2.222898f, -0.2070229f);

            // The waits add up to 17.5 s: 1.5 s before the first move, then 2.5 s per cycle for
            // tween, pulse and pause, plus a 2 s gap between each of the four cycles.
            yield return new WaitForSeconds(1.0f);

            // top 1

            topScroll.enabled = true;    
            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            // MoveBy gets a 1-second duration, and the following 1-second wait lets it finish
            // before the strips scroll again.
            iTween.MoveBy(MainDrive, new Vector3(0, 0, openAmount), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            // The offset advances a quarter per cycle: 0.25, 0.5, 0.75, then 1.0 on the top strip.
            topScroll.setUVTapeOffset(0.25f);
            bottomScroll.setUVTapeOffset(0.25f);

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            // The 2-second wait after this close covers the 1-second tween plus a 1-second pause
            // before the next cycle opens.
            iTween.MoveBy(MainDrive, new Vector3(0, 0, -openAmount), 1.0f);

            // bottom 1
            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(0.5f);
            bottomScroll.setUVTapeOffset(0.5f);
            
            iTween.MoveBy(MainDrive, new Vector3(0, 0, openAmount), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, 0, -openAmount), 1.0f);

            // 3

            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(0.75f);
            bottomScroll.setUVTapeOffset(0.75f);

            
            iTween.MoveBy(MainDrive, new Vector3(0, 0, openAmount), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, 0, -openAmount), 1.0f);

            // 4

            yield return new WaitForSeconds(2.0f);

            topScroll.setUVTapeOffset(1.0f);
            bottomScroll.setUVTapeOffset(15.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, 0, openAmount), 1.0f);

            // 2

            yield return new WaitForSeconds(1.0f);

            topScroll.enabled = true;

            bottomScroll.enabled = true;

            yield return new WaitForSeconds(0.5f);

            topScroll.enabled = false;
            bottomScroll.enabled = false;

            yield return new WaitForSeconds(1.0f);

            iTween.MoveBy(MainDrive, new Vector3(0, 0, -openAmount), 1.0f);
            // No wait follows this last close, so the hidden objects reappear while the final
            // 1-second tween is still moving the drive back.
            animPlaying = false;
            animate = false;

            MainDrive.transform.position.Set(-0.655f, -2.222898f, -0.2070229f);

            if (buttonsAndObjectsToHide != null) {
                foreach (GameObject b in buttonsAndObjectsToHide) {
                    b.SetActive(true);
                }
            }
        } else {
            StopCoroutine(WeldAnimation());
        }
    }
}
