using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The changeModelMenu reference is never used here. Entering only logs, and exiting does nothing.
/// </summary>
public class MenuModelMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	
	public ChangeModelMenu changeModelMenu;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		Debug.Log ("Auswahl button onpointerenter");
	}

	public void OnPointerExit(PointerEventData eventData)
	{

	}
}
