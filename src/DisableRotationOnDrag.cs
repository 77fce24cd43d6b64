/*
 * Activates screenBlocker while a UI pointer is over this object and deactivates it on exit,
 * skipping a missing blocker.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DisableRotationOnDrag : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public GameObject screenBlocker;

	public void OnPointerEnter(PointerEventData data) {
		if(screenBlocker != null)
			screenBlocker.SetActive(true);
	}
	
	public void OnPointerExit(PointerEventData data) {
		if(screenBlocker != null)
			screenBlocker.SetActive(false);
	}
}
