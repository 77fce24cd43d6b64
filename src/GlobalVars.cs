/*
 * Holds shared scene state: the one active Hotspot, the info box and background objects, and a
 * saved RotationGroup transform for returning the view. Hotspots register through
 * setActiveHotspot, and other methods act on whatever is registered. frameView tweens
 * RotationGroup back over 2 seconds to the transform stored by SetLastCamTransform.
 * frameViewAndReset tweens it to the origin, unit scale and zero rotation over 1 second, and also
 * sets the stored transform to those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalVars : MonoBehaviour
{

    public GameObject RotationGroup;
    public GameObject INFOBOX;

    private Hotspot activeHotspot;
    public Text title;
    public Text descr;

    public GameObject Background;

    //vars to store LastCamTransform before Hotspot was clicked for Frame 2 Fuss for example
    private Vector3 LastCamPos;
    /// <summary>
    /// Passed to iTween.RotateTo, so it holds Euler angles, not a quaternion.
    /// </summary>
    private Vector3 LastCamRot;
    private Vector3 LastCamScale;

  

    // Use this for initialization
    void Start()
    {
        // The scene starts with the info box hidden.
        if (INFOBOX.activeSelf == true)
        {
            INFOBOX.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held. Application.Quit does nothing in the
        // editor.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }



    public void ToggleBackground()
    {
        Background.SetActive(!Background.activeSelf);
    }


    public void setActiveHotspot(Hotspot hs)
    {
        activeHotspot = hs;
    }

    public Hotspot getActiveHotspot()
    {
        return activeHotspot;
    }


    public void resetActiveHotspot()
    {
        activeHotspot = null;
    }

    public bool hasActiveHotspot()
    {
        if (activeHotspot != null)
        {
            return true;
        }
        return false;

    }

    public void SetLastCamTransform(Vector3 pos, Vector3 rot, Vector3 scale)
    {
        Debug.Log("Setting Last Camera Transfom before Hotspot Clicked");
        LastCamPos = pos;
        LastCamRot = rot;
        LastCamScale = scale;

    }


    public void resetTextsAndHotspots()
    {
        Debug.Log("resetTextsAndHotspots: " + activeHotspot);
        if (activeHotspot != null)
        {
            activeHotspot.setInactive();
        }

    }


    public void updateActiveHotspotLanguage()
    {
        Debug.Log("update Text from active Hotspot (if existis) ");

        // Needs a ChangeModelMenu on this same GameObject, a Model on each model and a Hotspot on
        // each hotspot; a missing one throws a NullReferenceException.
        GameObject[] models = transform.GetComponent<ChangeModelMenu>().models;
        foreach (GameObject m in models)
        {
            GameObject[] hotspots = m.GetComponent<Model>().getHotspots();

            foreach (GameObject h in hotspots)
            {
                // Checks each hotspot's own flag rather than activeHotspot, so every hotspot
                // marked active has its texts refreshed.
                if (h.GetComponent<Hotspot>().IsActiveHotspot)
                {
                    Debug.Log(h.name + " found--------------");
                    h.GetComponent<Hotspot>().setDescriptionTexts();
                }

            }

        }
    }


    public void frameHotspotView()
    {
        if (activeHotspot != null) { activeHotspot.setModelTransform(); }
    }

    public void frameView()
    {
        Debug.Log("Setting Back to Last Cam Pos");
        iTween.MoveTo(RotationGroup, LastCamPos, 2.0f);
        iTween.ScaleTo(RotationGroup, LastCamScale, 2.0f);
        iTween.RotateTo(RotationGroup, LastCamRot, 2.0f);
    }

    public void frameViewAndReset()
    {
        iTween.MoveTo(RotationGroup, new Vector3(0, 0, 0), 1.0f);
        iTween.ScaleTo(RotationGroup, new Vector3(1, 1, 1), 1.0f);
        iTween.RotateTo(RotationGroup, new Vector3(0, 0, 0), 1.0f);


        // Uses Unity's object bool conversion, so a destroyed hotspot counts as absent here.
        if (activeHotspot)
        {
            activeHotspot.disableOldHotspot();
        }

        // After this reset, a later frameView returns to this default view rather than to any
        // earlier saved one.
        LastCamPos = new Vector3(0, 0, 0);
        LastCamRot = new Vector3(0, 0, 0);
        LastCamScale = new Vector3(1, 1, 1);

    }

}
