/*
 * Builds the language menu and loads the chosen language. Unless a standard file is used, Start
 * reads the resources folder, sizes the button container and makes one button per .xml file. A
 * click loads that file, pushes it to every LanguageChangeObject, refreshes the hotspot language
 * in GlobalVars and hides the menu.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

	public GameObject buttonPrefab;
    public Transform buttonContainer;
	public GameObject GUI_Sprachauswahl;
	public LanguageChangeObject[] LanguageChangeObjectsArray;

	public bool ShowLangSelectAtStartup = true;
	public bool UseStandardLanguageFile;
	public TextAsset StandardLanguageFileDE;
    public TextAsset StandardLanguageFileEN;
    /// <summary>
    /// Vertical step between buttons, and also the height each .xml file adds when the container is
    /// sized.
    /// </summary>
    private float offsetY = 70f;
    private float containerStandardHeight = 751f;


    private Root languageDataDE;
	private Root languageDataEN;
	private string path;
	private FileInfo[] xmlsArray;
    /// <summary>
    /// Adds offsetY once per .xml file, so three language files give 3 × 70 = 210.
    /// </summary>
    private float CalculateHeightOfButtonContainer()
    {
        float Height = 0;
        foreach (FileInfo file in xmlsArray)
        {
            if (file.Name.EndsWith(".xml"))
            {
                Height = Height + offsetY;
            }
        }
        return Height;
        
    }    

	private Root[] LanguageDataArray;
	public Root currentLanguageData;
	

	void Start () 
	{

		if (!UseStandardLanguageFile) 
		{


			path = Application.dataPath + "/resources";
			DirectoryInfo dir = new DirectoryInfo(path);
      
                xmlsArray = dir.GetFiles();

			int i = 0;

            
            RectTransform uiContainerRect = buttonContainer.GetComponent<RectTransform>();



            float HeightOfButtonContainer = CalculateHeightOfButtonContainer();
            // The container only grows: 11 files give 770, which is over 751, so the height
            // becomes 800; 10 files (700) leave the prefab size.
            if (HeightOfButtonContainer > containerStandardHeight)
            {
                uiContainerRect.sizeDelta = new Vector2(0f, HeightOfButtonContainer + 30f);
            }





			for (var f = 0; f < xmlsArray.Length; f++) {

				if (xmlsArray[f].Name.EndsWith(".xml"))
				{
					GameObject button = Instantiate (buttonPrefab);
					
                    button.GetComponentInChildren<Text>().text = xmlsArray[f].Name.Replace(".xml", string.Empty);
					RectTransform tr = button.GetComponent<RectTransform>();


					Button btn = button.GetComponent<Button>();

					btn.name = xmlsArray[f].Name;
					// Copied into a local so each click handler keeps its own path; a lambda that
					// captured the for variable f would read its final value.
					string xmlPath = xmlsArray[f].FullName;
					print(xmlPath);

					btn.onClick.RemoveAllListeners();
					btn.onClick.AddListener(() => {

						this.setLanguageActive (xmlPath);
						GameObject.Find("Global Scripts").GetComponent<GlobalVars> ().updateActiveHotspotLanguage ();
						this.GUI_Sprachauswahl.SetActive (false);
						});
					

					tr.SetParent (buttonContainer);
					// i counts only .xml buttons, so other files leave no gaps: the first button
					// sits at y −50, the second at −120.
					tr.anchoredPosition = new Vector2 (0, -50 - (offsetY * i));
					tr.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
					i++;
				}


			}

			// Skipping the menu loads german.xml from the same folder and repeats the steps a
			// button click performs.
			if (!ShowLangSelectAtStartup) 
			{
                setLanguageActive(path + "/german.xml");
                GameObject.Find("Global Scripts").GetComponent<GlobalVars>().updateActiveHotspotLanguage();
                GUI_Sprachauswahl.SetActive(false);
            }

		} 




		else 
		{	

			this.GUI_Sprachauswahl.SetActive (false);
			// Without a German asset, whatever currentLanguageData already holds is applied.
			if (this.StandardLanguageFileDE != null) {
				this.currentLanguageData = XMLLoader.readTextAssetXML (StandardLanguageFileDE);
			} 

			foreach (LanguageChangeObject l in LanguageChangeObjectsArray) {
				l.setLanguage (currentLanguageData);
			}


			GameObject.Find("Global Scripts").GetComponent<GlobalVars>().updateActiveHotspotLanguage();
		}

	}

	private void setLanguageActive(string path)
	{
		
		this.currentLanguageData = XMLLoader.readXML (path);

		foreach (LanguageItem item in currentLanguageData.languageItemArray) {
			if (item.imagePath != null) {
				Debug.Log(item.imagePath);
			}

		}
			

		foreach (LanguageChangeObject l in LanguageChangeObjectsArray)
		{
			l.setLanguage (currentLanguageData);
		}
	}


	
	void Update () 
	{
		
	}



}
