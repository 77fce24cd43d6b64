/*
 * Turns a pan gesture into rotation of objectToRotate. It rotates about a custom transform set by
 * RotateAroundTransform, else about rotationPivot when rotateAroundPivot is set, else in place.
 * Rotation runs only while rotationAllowed is true, which other components such as DragPanel
 * switch. A press marks the next pan sample as the first one. A tap asks GlobalVars to frame the
 * active hotspot or to reset the view. All gesture components are looked up on this same
 * GameObject.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;
using TouchScript.Gestures;
using System;

public class DragRotateObject : MonoBehaviour
{
	public GameObject objectToRotate;
	
	public float rotationSpeed;
	public GameObject rotationPivot;
	public bool rotateAroundPivot;
	
	public bool rotationAllowed = true;
	
	protected float oldTouchPosX;
	protected float newTouchPosX;
	protected float oldTouchPosY;
	protected float newTouchPosY;
	protected float oldDeltaTouchY;
	protected float last_deltaTouchY;
	
	protected bool firstDrag;
	
	
	public bool allowVerticalRotate = true;
	
	
	private bool rotateAroundCustom;
	private Transform customRotationTransform;
	
	public void RotateAroundTransform(Transform t)
	{
		rotateAroundCustom = true;
		customRotationTransform = t;
	}
	
	public void ResetRotateAround()
	{
		rotateAroundCustom = false;
		customRotationTransform = null;
	}
	
	private GlobalVars globalVars;
	
	
	
	protected void Start ()
	{
		// Looks up GlobalVars on the object named "Global Scripts"; tappedHandler depends on it.
		globalVars = GameObject.Find("Global Scripts").GetComponent<GlobalVars>();
	}
	
	protected void OnEnable()
	{
		
		
		GetComponent<TapGesture>().Tapped += tappedHandler;
		
		GetComponent<PanGesture>().PanStarted += startPanHandler;
		GetComponent<PanGesture>().Panned += panningHandler;
		
		GetComponent<PressGesture>().Pressed  += pressedHandler;
		GetComponent<ReleaseGesture>().Released += releasedHandler;
	}
	
	protected void OnDisable ()
	{
		GetComponent<PressGesture>().Pressed -= pressedHandler;
		GetComponent<TapGesture>().Tapped -= tappedHandler;
		
		GetComponent<PanGesture>().PanStarted -= startPanHandler;
		GetComponent<PanGesture>().Panned -= panningHandler;
		
		GetComponent<ReleaseGesture>().Released -= releasedHandler;
	}
	
	protected virtual void panningHandler(object sender, EventArgs e)
	{
		if(rotationAllowed)
		{
			newTouchPosX = GetComponent<PanGesture>().ScreenPosition.x;
			newTouchPosY = GetComponent<PanGesture>().ScreenPosition.y;
			
			
			// The first sample after a press gives a zero delta, so the object does not jump by
			// the distance moved since the previous touch.
			if(firstDrag)
			{
				oldTouchPosX = newTouchPosX;
				oldTouchPosY = newTouchPosY;
			}
			
			// Rotation is 0.4 degrees per pixel moved since the last sample: moving 25 pixels
			// right gives difX -25 and a turn of -10 degrees.
			float difX = oldTouchPosX - newTouchPosX;
			float difY = oldTouchPosY - newTouchPosY;
			
			if(rotateAroundCustom)
			{
				objectToRotate.transform.RotateAround(customRotationTransform.position,objectToRotate.transform.up,difX * 0.4f);
			}
			else if(rotateAroundPivot)
			{
				objectToRotate.transform.RotateAround(rotationPivot.transform.position,objectToRotate.transform.up,difX * 0.4f);
			}
			
			else
			{
				objectToRotate.gameObject.transform.Rotate(Vector3.up,difX * 0.4f);
			}
			
			if(allowVerticalRotate)
			{
				if(rotateAroundCustom)
				{
					// Vertical rotation is about the world left axis in every branch, while the
					// horizontal rotation above uses the object's own up axis.
					objectToRotate.gameObject.transform.RotateAround(customRotationTransform.position,Vector3.left,difY * 0.4f);
				}
				else if(rotateAroundPivot)
				{
					objectToRotate.gameObject.transform.RotateAround(rotationPivot.transform.position,Vector3.left,difY * 0.4f);
				}
				else
				{
					objectToRotate.gameObject.transform.Rotate(Vector3.left,difY * 0.4f, Space.World);
				}
			}
			
			// Keeping the current position makes the next delta relative to this sample.
			oldTouchPosY = newTouchPosY;
			oldTouchPosX = newTouchPosX;
			
			
			firstDrag = false;
		}
	}
	
	
	
	protected void startPanHandler(object sender, EventArgs e)
	{
	}
	
	protected virtual void releasedHandler(object sender, EventArgs e)
	{
	}
	
	protected void pressedHandler(object sender, EventArgs e)
	{
		firstDrag = true;
	}
	
	protected void tappedHandler(object sender, EventArgs e)
	{
		
		
		if(globalVars.hasActiveHotspot())
		{
			globalVars.frameHotspotView();
		}
		else
		{
			globalVars.frameViewAndReset();
		}
		
		Debug.Log ("tappedHandler GlobalVars");
	}
}
