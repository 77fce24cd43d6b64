/*
 * Recolors the Text on this button's first child. It uses colorMouseOver while a UI pointer is
 * over the button, and colorNormal when the pointer leaves and whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Resetting here keeps a button that was hidden while hovered from coming back highlighted.
	/// </summary>
	void OnEnable()
	{
		setStandardTextColor();
	}

	public GameObject hotspot_ForHighlighting;

	public Color32 colorNormal = Color.white;
	public Color32 colorMouseOver = new Color(0.031f, 0.255f, 0.224f,1);

	public void highliteText()
	{
		this.gameObject.transform.GetChild(0).GetComponent<Text>().color = colorMouseOver;
	}

	public void setStandardTextColor()
	{
		this.gameObject.transform.GetChild (0).GetComponent<Text> ().color = colorNormal;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		highliteText ();
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		setStandardTextColor ();
	}
}
