using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Drives FusstasterControl flags while a pedal is held down; the pedal mesh moves up 0.09 on press
/// and back down 0.09 on release.
/// </summary>
public class FusstasterPress : MonoBehaviour
{
    [Header("Choose Pedal Function")]
    public ActionType action;
    public enum ActionType { none, Open, Close, Weld }

    float downTime = 3f;
    public FusstasterControl FTControl;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

       
    }


    protected void OnEnable()
    {
        // listen to events from pointer gesture on this object
        GetComponent<PressGesture>().Pressed += pressedHandler;
        GetComponent<ReleaseGesture>().Released += releasedHandler;
    }

    protected void OnDisable()
    {
        // remove listeners from pointer gesture on this object
        GetComponent<PressGesture>().Pressed -= pressedHandler;
        GetComponent<ReleaseGesture>().Released -= releasedHandler;

        // Disabling the pedal also resets the FusstasterControl position, so hiding the pedals
        // returns the model to its start pose.
        FTControl.ResetPosition();
    }



    // handler for pressed gesture event
    private void pressedHandler(object sender, System.EventArgs e)
    {
        iTween.MoveBy(gameObject, new Vector3(0, 0.09f, 0), 0.25f);

        if (action == ActionType.Open)
        {
            FTControl.moveUp = true;
        }

        if (action == ActionType.Close)
        {
            FTControl.moveDown = true;
        }

        // Weld only sets weldDown on press; release never clears it, unlike Open and Close.
        if (action == ActionType.Weld)
        {
            FTControl.weldDown = true;
        }
         

    }

    // handler for released gesture event
    private void releasedHandler(object sender, System.EventArgs e)
    {
        // Mirrors the press offset so a full press and release leaves the pedal where it started.
        iTween.MoveBy(gameObject, new Vector3(0, -0.09f, 0), 0.25f);

        if (action == ActionType.Open)
        {
            FTControl.moveUp = false;
        }

        if (action == ActionType.Close)
        {
            FTControl.moveDown = false;
        }
    }
}
