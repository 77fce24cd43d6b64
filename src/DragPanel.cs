/*
 * Lets the user drag a UI panel by a handle. This component sits on a child of the panel, and the
 * panel moves within its own parent's rectangle. Pressing the handle turns off rotation on
 * rotateScript, and leaving it turns rotation back on. With onlyBlockRotate set, the panel neither
 * moves nor touches screenBlocker; only the rotation blocking remains.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragPanel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	public GameObject screenBlocker;

	public DragRotateObject rotateScript;
	
	private Vector2 originalLocalPointerPosition;
	private Vector3 originalPanelLocalPosition;
	private RectTransform panelRectTransform;
	private RectTransform parentRectTransform;
	
	public bool onlyBlockRotate = false;
	
	void Awake()
	{       
		panelRectTransform = transform.parent as RectTransform;
		parentRectTransform = panelRectTransform.parent as RectTransform;
	}
	
	public void OnPointerDown (PointerEventData data)
	{
		if(!onlyBlockRotate)
		{
			originalPanelLocalPosition = panelRectTransform.localPosition;
			// The pointer start is recorded in the parent's local space, so OnDrag can move the
			// panel by the pointer's offset from here.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition); 
		}
		
		if(rotateScript.rotationAllowed)
		{
			rotateScript.rotationAllowed = false;
		}
		
	}

	public void OnPointerUp (PointerEventData data)
	{
	}
	
	public void OnPointerEnter(PointerEventData data) {
		if(screenBlocker!= null && !onlyBlockRotate)
			screenBlocker.SetActive(true);
	}
	
	public void OnPointerExit(PointerEventData data) {
		if(!onlyBlockRotate &&  screenBlocker != null)
			screenBlocker.SetActive(false);
		
		if(rotateScript != null)
		{
			rotateScript.rotationAllowed = true;
			
		}
	}
	
	
	public void OnDrag(PointerEventData data)
	{
		if(!onlyBlockRotate)
		{
			if(panelRectTransform == null || parentRectTransform == null)
				return;
			
			Vector2 localPointerPosition;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out localPointerPosition))
			{
				// For example, pressing at (100, 50) and dragging to (130, 40) moves the panel by
				// (30, -10) from where it started.
				Vector3 offsetToOriginal = localPointerPosition - originalLocalPointerPosition;
				panelRectTransform.localPosition = originalPanelLocalPosition + offsetToOriginal;
			}
			
			ClampToWindow();
		}
	}
	
	
	public void OnEnable()
	{
	}
	
	void ClampToWindow()
	{
		Vector3 pos = panelRectTransform.localPosition;
		
		if(parentRectTransform != null && panelRectTransform != null)
		{
			
			// These are the limits on the panel's local position that keep its rect inside the
			// parent's. A parent spanning -400..400 in x and a panel spanning -100..100 allow x
			// from -300 to 300.
			Vector3 minPosition = parentRectTransform.rect.min - panelRectTransform.rect.min;
			Vector3 maxPosition = parentRectTransform.rect.max - panelRectTransform.rect.max;
			
			pos.x = Mathf.Clamp(panelRectTransform.localPosition.x, minPosition.x, maxPosition.x);
			pos.y = Mathf.Clamp(panelRectTransform.localPosition.y, minPosition.y, maxPosition.y);
			
			panelRectTransform.localPosition = pos;
		}
	}
	
}
