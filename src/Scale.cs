using UnityEngine;

public class Scale : MonoBehaviour {

	public GameObject targetGO;
	public Transform pivotGO;

	public float RS = 0.2f;

	/// <summary>
	/// Scales the target by RS and moves it by the same factor toward the pivot, so the pivot point
	/// stays fixed. For example, with RS 0.2 and the target 10 units away, it ends up 2 units away.
	/// </summary>
	void ZoomAround( Transform pivotGO, float RS)
	{
		Vector3 a = targetGO.transform.position;
		Vector3 b = pivotGO.transform.position;

		Vector3 c = targetGO.transform.localScale;
		Vector3 d = targetGO.transform.localScale* RS;

		Vector3 e = a-b;
		Vector3 f = (e*RS)+b;

		targetGO.transform.localScale = d;
		targetGO.transform.position = f;
	}

}
