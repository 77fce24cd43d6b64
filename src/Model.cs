/*
 * Holds a model's hotspot objects and the transform it had in Awake. showHotspots and hideHotspots
 * switch every hotspot on or off, and reset_toStartTransform uses TransformHolder to restore the
 * saved position, rotation and scale.
 */
using UnityEngine;

public class Model : MonoBehaviour {


	public GameObject[] arr_hotspots;
    Transform resetTransform;

    TransformHolder object_snapShot;


    void Awake()
    {
        object_snapShot = new TransformHolder();
        object_snapShot.Store(transform);
    }
    private void OnEnable()
    {
    }

	
	// Update is called once per frame
	void Update () {

	
	}

	public void showHotspots()
	{
		
		foreach (GameObject g in arr_hotspots)
		{
			g.SetActive(true);
		}


        Invoke("ShowDelayed", 1f);
    }

	public void hideHotspots()
	{
		foreach (GameObject g in arr_hotspots)
		{
			g.SetActive(false);
		}
	}


    void ShowDelayed()
    {
    }

    public void reset_toStartTransform()
    {
        object_snapShot.Set(transform);
    }

	public GameObject[] getHotspots()
	{
		return arr_hotspots;
	}

}
