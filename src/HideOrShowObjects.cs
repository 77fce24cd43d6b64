/*
 * While this component is enabled, one list of objects is hidden and the other is shown; disabling
 * the component reverses both lists. Null entries are skipped.
 */
using UnityEngine;

public class HideOrShowObjects : MonoBehaviour {

	public GameObject[] objectsToHide;
	public GameObject[] objectsToShow;

	void OnEnable()
    {
		hideOrShowObjects ();
    }

    void OnDisable()
    {
		reset_hideOrShowObjects();
    }

	public void hideOrShowObjects()
    {
        foreach (GameObject g in objectsToHide)
        {
            if (g != null)
            {
                g.SetActive(false);
            }
        }

        foreach (GameObject g in objectsToShow)
        {
            if (g != null)
            {
                g.SetActive(true);
            }
        }

    }

	/// <summary>
	/// Sets fixed states and does not restore what each object was before.
	/// </summary>
	void reset_hideOrShowObjects()
    {
		foreach (GameObject g in objectsToHide)
		{
			if (g != null)
			{
				g.SetActive(true);
			}
		}

		foreach (GameObject g in objectsToShow)
		{
			if (g != null)
			{
				g.SetActive(false);
			}
		}
    }
}
