using UnityEngine;
using TouchScript.Gestures;
using System;

/// <summary>
/// An info point on a model. Tapping it shows its title and text in the info box and frames the
/// view on it; its label follows the language like any LanguageChangeObject.
/// </summary>
public class Hotspot : LanguageChangeObject
{
	public bool IsActiveHotspot;

	// The view of RotationGroup that frames this hotspot, set per hotspot in the scene.
	public Vector3 HotspotCamPos;
	public Vector3 HotspotCamRot;
	public Vector3 HotspotCamScale = new Vector3(1, 1, 1);

	private GlobalVars globalVars;
	private ChangeModelMenu changeModelMenu;
	private LanguageManager languageManager;

	void Start()
	{
		GameObject globalScripts = GameObject.Find("Global Scripts");
		globalVars = globalScripts.GetComponent<GlobalVars>();
		changeModelMenu = globalScripts.GetComponent<ChangeModelMenu>();
		languageManager = globalScripts.GetComponent<LanguageManager>();
	}

	void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}

	void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}

	private void tappedHandler(object sender, EventArgs e)
	{
		// The view before the first hotspot is kept, so exit returns there and not to another
		// hotspot's view.
		if (globalVars.hasActiveHotspot())
		{
			globalVars.getActiveHotspot().disableOldHotspot();
		}
		else
		{
			Transform rotationGroup = globalVars.RotationGroup.transform;
			globalVars.SetLastCamTransform(rotationGroup.position, rotationGroup.eulerAngles, rotationGroup.localScale);
		}

		IsActiveHotspot = true;
		globalVars.setActiveHotspot(this);
		setDescriptionTexts();
		globalVars.INFOBOX.SetActive(true);
		setModelTransform();

		changeModelMenu.Button_ExitHotspot.SetActive(true);
		changeModelMenu.Button_Modelluebersicht.SetActive(false);
	}

	public void setDescriptionTexts()
	{
		LanguageItem item = languageManager.currentLanguageData.languageItemArray[LanguageXmlId];
		globalVars.title.text = item.title;
		globalVars.descr.text = item.text;
	}

	/// <summary>
	/// Tweens RotationGroup over 2 seconds to this hotspot's view, as GlobalVars.frameView does.
	/// </summary>
	public void setModelTransform()
	{
		iTween.MoveTo(globalVars.RotationGroup, HotspotCamPos, 2.0f);
		iTween.ScaleTo(globalVars.RotationGroup, HotspotCamScale, 2.0f);
		iTween.RotateTo(globalVars.RotationGroup, HotspotCamRot, 2.0f);
	}

	public void setInactive()
	{
		IsActiveHotspot = false;
		globalVars.INFOBOX.SetActive(false);
		changeModelMenu.Button_ExitHotspot.SetActive(false);
		globalVars.resetActiveHotspot();
	}

	public void disableOldHotspot()
	{
		setInactive();
	}
}
