/*
 * Runs a carousel menu for choosing a model. OpenModelMenu switches to the menu camera, parents
 * every model under rotatePoint and spreads them evenly around it, and flicks or buttons then spin
 * rotatePoint one slot at a time. Selecting shrinks all models. iTween completion callbacks then
 * chain showSelectedModel and readyForInteraction, which restore the main camera, grow the model
 * nearest in z, and move all models back under rotationGroup. The menu GUI stays hidden while a
 * spin or a selection runs.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class ChangeModelMenu : MonoBehaviour {

	public bool swipeEnabled;

	private GameObject frontModel;

	public GameObject[] models;
	public GameObject rotatePoint;

	public GameObject rotationGroup;

	public GameObject GUI_changeModel_Menue;
	public GameObject Button_Modelluebersicht;
	public GameObject Button_ExitHotspot;
	public GameObject MainCamera;
	public GameObject MenuCamera;
	public GameObject ScreenBlocker;
	public GameObject StartScreenLanguage_Canvas;

	public float timeToNextModel = 1.5f;

	private bool firstTime = true;

	/// <summary>
	/// Taken by Store in Start and passed to Set each time the menu opens or resetRotationGroup
	/// runs.
	/// </summary>
	private TransformHolder rotationGroupTransform_snapShot;

	void OnEnable()
	{
		if(swipeEnabled)
			MenuCamera.transform.GetComponent<FlickGesture>().Flicked += OnFlickGesture;
	}

	void OnDisable()
	{
		if(MenuCamera != null && swipeEnabled)
			MenuCamera.transform.GetComponent<FlickGesture>().Flicked -= OnFlickGesture;
	}

	/// <summary>
	/// A leftward flick (negative x) shows the next model and any other flick shows the previous
	/// one. Flicks are ignored while the language start screen is up or the menu GUI is hidden,
	/// which also blocks them during a spin.
	/// </summary>
	private void OnFlickGesture(object sender, EventArgs e)
	{
		var gesture = sender as FlickGesture;

		if(!StartScreenLanguage_Canvas.activeSelf && GUI_changeModel_Menue.activeSelf)
		{
			Debug.Log (gesture.Direction + "  " + gesture.ScreenFlickVector);
			if (gesture.ScreenFlickVector.x < 0)
				switchToNextModel ();
			else
				switchToLastModel();
		}
		
	}

	// Use this for initialization
	void Start () {
	
		// The snapshot must exist before OpenModelMenu, which calls Set on it.
		rotationGroupTransform_snapShot = new TransformHolder();
		rotationGroupTransform_snapShot.Store (rotationGroup.transform);

		OpenModelMenu ();
	}

	void Update()
	{
	}

	public GameObject FrontModel
	{
		get{
			frontModel = getFrontModel();
			return frontModel;}
	}



	public void OpenModelMenu()
	{
		MainCamera.SetActive(false);
		MenuCamera.SetActive(true);
		ScreenBlocker.SetActive(true);

		GUI_changeModel_Menue.SetActive(true);
		Button_Modelluebersicht.SetActive(false);
		Button_ExitHotspot.SetActive(false);

		rotationGroupTransform_snapShot.Set (rotationGroup.transform);

		float modelCount = 0;

		// On the first open the models snap to scale 1 with a zero-time tween, so the 0.8 tween
		// below starts from full size.
		if(firstTime)
		{
			firstTime = false;
			foreach(GameObject model in models)
				iTween.ScaleTo(model,new Vector3(1,1,1),0);
		}
		foreach(GameObject model in models)
		{
			model.SetActive(true);

			iTween.ScaleTo(model,new Vector3(0.8f,0.8f,0.8f),1.5f);
			
			// Model i is turned i * 360/n degrees about rotatePoint's vertical axis; with 3 models
			// that is 0, 120 and 240 degrees.
			model.transform.RotateAround(rotatePoint.transform.position,Vector3.up,(360f/models.Length) * modelCount);

			modelCount++;

			model.GetComponent<Model>().hideHotspots();

			model.transform.parent = rotatePoint.transform;
		}
	}

	public void switchToNextModel()
	{
		GUI_changeModel_Menue.SetActive (false);

		// iTween's RotateBy amount is in full turns, so 1/n of a turn is one slot: with 4 models
		// that is 0.25 turn, or 90 degrees. showSelectButton shows the GUI again when the spin
		// ends.
		iTween.RotateBy(rotatePoint,iTween.Hash("amount",new Vector3(0,(360f/models.Length)/360.0f,0),"time",timeToNextModel,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","showSelectButton","onCompleteTarget",this.gameObject));
	}

	public void switchToLastModel()
	{
		GUI_changeModel_Menue.SetActive (false);
		
		iTween.RotateBy(rotatePoint,iTween.Hash("amount",new Vector3(0,-(360f/models.Length)/360.0f,0),"time",timeToNextModel,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","showSelectButton","onCompleteTarget",this.gameObject));
	}

	private void showSelectButton()
	{
		GUI_changeModel_Menue.SetActive(true);
	}

	public void selectCurrentModel()
	{
		iTween.StopByName("tweenResetMouseOver");

		frontModel = getFrontModel();
		hideModelMenue();
	
	}

	public void hideModelMenue()
	{
		foreach(GameObject model in models)
		{
			iTween.ScaleTo(model.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.65f,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","showSelectedModel","onCompleteTarget",this.gameObject));
		}
	}

	private void showSelectedModel()
	{

		MainCamera.SetActive(true);
		MenuCamera.SetActive(false);

		foreach(GameObject model in models)
		{
			model.SetActive(false);
		}

		frontModel.SetActive(true);

		frontModel.GetComponent<Model>().showHotspots();

		iTween.ScaleTo(frontModel.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.65f,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","readyForInteraction","onCompleteTarget",this.gameObject));

		GUI_changeModel_Menue.SetActive (false);
	}

	private void readyForInteraction()
	{
		foreach(GameObject model in models)
		{
			model.transform.parent = this.rotationGroup.transform;

			model.GetComponent<Model>().reset_toStartTransform();
		}

		ScreenBlocker.SetActive(false);

		Button_Modelluebersicht.SetActive(true);
	}

	/// <summary>
	/// The front model is the one with the smallest world z; on ties the earlier entry in models
	/// wins.
	/// </summary>
	private GameObject getFrontModel()
	{
		GameObject returnObject = models[0];

		foreach(GameObject model in models)
		{
			if(returnObject.transform.position.z > model.transform.position.z)
				returnObject = model;
		}
		return returnObject;
	}

	public void resetRotationGroup()
	{
		rotationGroupTransform_snapShot.Set(rotationGroup.transform);
	}
}
