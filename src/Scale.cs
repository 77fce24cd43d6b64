/*
 * Scales targetGO about a pivot by multiplying both its scale and its offset from the pivot: with
 * RS 0.5, a target 4 units from the pivot ends 2 units away at half size.
 */
using UnityEngine;

public class Scale : MonoBehaviour {

	public GameObject targetGO;
	public Transform pivotGO;

	public float RS = 0.2f;

	void ZoomAround( Transform pivotGO, float RS)
	{
		Vector3 targetPosition = targetGO.transform.position;
		Vector3 pivotPosition = pivotGO.transform.position;

		Vector3 newScale = targetGO.transform.localScale* RS;

		Vector3 offsetFromPivot = targetPosition-pivotPosition;
		Vector3 newPosition = (offsetFromPivot*RS)+pivotPosition;

		targetGO.transform.localScale = newScale;
		targetGO.transform.position = newPosition;
	}

}
