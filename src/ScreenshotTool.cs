/*
 * Saves a screenshot to a Screenshots folder under the data path while chosen objects are hidden,
 * and can open Windows Explorer with a given file selected.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenshotTool : MonoBehaviour {

	public GameObject[] objectsToHideForScreenshot;

	private string ScreenshotPath;

    // Use this for initialization
    void Start()
    {
        ScreenshotPath = Application.dataPath + "/Screenshots/";
	}

	public void TakeScreenshot()
	{
		Directory.CreateDirectory(ScreenshotPath);



		StartCoroutine (CaptureScreen ());	

	}

	/// <summary>
	/// The objects are hidden before the end-of-frame wait, so the frame drawn during that wait
	/// leaves them out; they are shown again just after the capture call.
	/// </summary>
	IEnumerator CaptureScreen()
	{
		yield return null;
		toggleVisibility (false);
		yield return new WaitForEndOfFrame ();
		Application.CaptureScreenshot( ScreenshotPath+"Screenshot_" + System.DateTime.Now.ToString("HH-mm-ss_dd.MM.yyyy") +".png");
		toggleVisibility (true);


	}




	private void toggleVisibility(bool visible)
	{
		foreach (GameObject hideableObject in objectsToHideForScreenshot)
		{
			hideableObject.SetActive (visible);
		}
	}

	public void ShowExplorer(string itemPath)
	{
		itemPath = itemPath.Replace(@"/", @"\");   // explorer doesn't like front slashes
		// Quotes are removed from the path before it is wrapped in quotes for the /select
		// argument.
		System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + itemPath.Replace("\"", string.Empty) + "\"");

	}

}
