/*
 * Lights a number of lamps on whichever model is shown, with the number taken from the slider. The
 * shown model is found by checking which model's parent object is active, and only that model's
 * light array changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WasserWaechterController : MonoBehaviour {

	public Slider slider;

	public GameObject[] x405Lights;
	public GameObject[] c305Lights;
    public GameObject[] StandanlageLights;

    public GameObject mainModel_c305;
	public GameObject mainModel_x405;
    public GameObject mainModel_Standanlage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void sliderValueChanged()
	{
		setLightsActive ((int)slider.value);
	}

	/// <summary>
	/// Lights at 1-based positions up to numberOfLights go on and the rest go off; above one, the
	/// first light is then turned off again. A value of 3 leaves lights 2 and 3 on; a value of 1
	/// leaves only the first on.
	/// </summary>
	private void setLightsActive(int numberOfLights)
	{
		int count = 1;

		if (checkActiveModel () == "c305") 
		{	
			foreach (GameObject g in c305Lights) 
			{	
				if (count <= numberOfLights) 
				{
					g.SetActive(true);
				} else 
				{
					g.SetActive(false);
				}
				count ++;
			}
			if (numberOfLights > 1) {
				c305Lights [0].SetActive (false);
			}
		} 
		else if(checkActiveModel() == "x405")
		{
			foreach (GameObject g in x405Lights) 
			{	
				if (count <= numberOfLights) 
				{
					g.SetActive(true);
				} else 
				{
					g.SetActive(false);
				}
				count ++;
			}
			if (numberOfLights > 1) {
				x405Lights [0].SetActive (false);
			}
		}
        else if (checkActiveModel() == "Standanlage")
        {
            foreach (GameObject g in StandanlageLights)
            {
                if (count <= numberOfLights)
                {
                    g.SetActive(true);
                }
                else
                {
                    g.SetActive(false);
                }
                count++;
            }
            if (numberOfLights > 1)
            {
                StandanlageLights[0].SetActive(false);
            }
        }
    }

	/// <summary>
	/// Checked in a fixed order, so c305 wins when several parents are active; with none active,
	/// setLightsActive changes nothing.
	/// </summary>
	private string checkActiveModel()
	{
		if (mainModel_c305.transform.parent.gameObject.activeSelf) {
			return "c305";
		} 
		else if(mainModel_x405.transform.parent.gameObject.activeSelf) {
			return "x405";
		}
        else if (mainModel_Standanlage.transform.parent.gameObject.activeSelf)
        {
            return "Standanlage";
        }
        else {
			return "other";
		}
	}


}
