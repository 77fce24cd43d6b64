/*
 * Moves MainDrive along its own y axis for a foot-pedal weld sequence. While clickAllowed is true,
 * moveUp and moveDown nudge it between limits and record where it stopped in currentUpPos.
 * weldDown drives it to ZeroPos and waits a second. Weldd then starts the short weld animation,
 * and weldUp brings the drive back to currentUpPos before clicks are allowed again. Weld instead
 * starts the animation directly, passing the gap between currentUpPos and ZeroPos.
 */
using UnityEngine;
using TouchScript.Gestures;


public class FusstasterControl : MonoBehaviour {
	
	[Header("Connection")]
	public GameObject MainDrive;
	
	public GlobalVars globalVars;
	public ScrollTex ScrollTex;
	
	public FusstasterPress FT1;
	public FusstasterPress FT2;
	public FusstasterPress FT3;
	
	private bool isOpen = false;
	
	private bool weldAnimationPlaying = false;

	/// <summary>
	/// Not used.
	/// </summary>
	private float openAmount = -1;	
	
	
	
	[Header("New Mode")]
	
	public bool moveUp = false;
	public bool moveDown = false;
	public bool weldDown = false;
	public bool weldUp = false;
	
	
	
	public float currentUpPos;
	//This is the up position
	public float ZeroPos = -1.385f;

	[HideInInspector]
	public bool clickAllowed = true;
	
	public void Weld()
	{
		if(!weldAnimationPlaying && !isOpen)
		{
			clickAllowed = false;
			weldAnimationPlaying = true;
			
			// For example, a currentUpPos of -1.6 and a ZeroPos of -1.385 give a shortOpenAmount
			// of -0.215.
			globalVars.GetComponent<WeldControllerS>().shortOpenAmount = currentUpPos - ZeroPos;
			Debug.Log ("Difference for short open amount: " + (currentUpPos - ZeroPos));
			
			globalVars.GetComponent<WeldControllerS>().startShortWeldAnimation();
			// Clicks return after 3 s, but another weld is allowed only after 5 s.
			Invoke("ReEnableClick",3);
			Invoke ("ReEnableWeld",5);
			
			//The Foot Button has ben pressed
			isOpen = false;
		}	
	}
	
	private void ReEnableWeld()
	{
		weldAnimationPlaying = false;
	}
	
	private void ReEnableClick()
	{
		clickAllowed = true;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(clickAllowed)
		{
			// moveUp wins if both flags are set. The drive moves 0.3 units per second, so it can
			// pass a limit by at most one frame's step.
			if(moveUp)
			{
				if(MainDrive.transform.localPosition.y > -1.85f)
				{
					MainDrive.transform.Translate(0,(-Time.deltaTime)*0.3f,0);
				}
				currentUpPos = MainDrive.transform.localPosition.y;
			}
			else if(moveDown)
			{
				if(MainDrive.transform.localPosition.y < -1.425f)
				{
					MainDrive.transform.Translate(0,(Time.deltaTime)*0.3f,0);
				}
				currentUpPos = MainDrive.transform.localPosition.y;
			}
		}
		
		
		
		////Welding to weld down position
		if(weldDown)
		{
			clickAllowed = false;
			
			if(MainDrive.transform.localPosition.y < ZeroPos)
			{
				MainDrive.transform.Translate(0,(Time.deltaTime)*0.9f,0);	
			}
			else if(MainDrive.transform.localPosition.y >= ZeroPos)
			{
				weldDown = false;
				// Clearing weldDown in this same frame schedules Weldd only once.
				Invoke("Weldd",1);
			}
		}
		//Welding back to normal
		else if(weldUp)
		{
			if(MainDrive.transform.localPosition.y > currentUpPos)
			{
				MainDrive.transform.Translate(0,(-Time.deltaTime)*0.9f,0);	
			}
			else
			{	
				weldUp = false;
				clickAllowed = true;
			}
		}
		
	}
	
	void Weldd()
	{
		clickAllowed = false;
		weldUp = true;
		
		globalVars.GetComponent<WeldControllerS>().startShortWeldAnimation();
	}

	public void ResetPosition()
	{
		if(MainDrive.transform.localPosition.y != ZeroPos)
		{
			MainDrive.transform.localPosition = new Vector3(MainDrive.transform.localPosition.x, ZeroPos , MainDrive.transform.localPosition.z);
			
		}
	}
}
