/*
 * Applies one entry of a loaded language set to this object: the entry picked by LanguageXmlId
 * gives an image path for a RawImage and a title, and sometimes a text, for a UI Text or for
 * TextMesh children. LanguageManager passes each loaded language to setLanguage on every
 * registered object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class LanguageChangeObject : MonoBehaviour {

	/// <summary>
	/// Index into languageItemArray; every language file must have an entry at this index, or
	/// setLanguage throws an index-out-of-range exception.
	/// </summary>
	public int LanguageXmlId;

	void Start () {
	}



	public void setLanguage(Root currentLanguageData) {
		if (GetComponent<RawImage> ()) {

			RawImage image = GetComponent<RawImage> ();
			// A local file loads in the background, so this waits for it to finish before the
			// texture is read.
			WWW www = new WWW ("file://" + Application.dataPath + "/resources/" + currentLanguageData.languageItemArray [LanguageXmlId].imagePath);
			while (!www.isDone) { }
			image.texture = www.texture;

		} 

		if (GetComponent<Text> ()) {

			Text name = GetComponent<Text> ();
			name.text = currentLanguageData.languageItemArray [LanguageXmlId].title;

		} 
        else if (transform.GetChild(0).GetComponent<TextMesh>())
        {
            TextMesh name = transform.GetChild(0).GetComponent<TextMesh>();
            name.text = currentLanguageData.languageItemArray[LanguageXmlId].title;
        }
        else
        {
            TextMesh name = transform.GetChild(0).GetChild(0).GetComponent<TextMesh>();
            name.text = currentLanguageData.languageItemArray[LanguageXmlId].title;
            if (transform.GetChild(0).GetChild(1).GetComponent<TextMesh>() != null)
            {
                TextMesh describtion = transform.GetChild(0).GetChild(1).GetComponent<TextMesh>();
                describtion.text = currentLanguageData.languageItemArray[LanguageXmlId].text;
            }
        }
    }




	public void SetLanguageFixed(XmlDocument xml)
	{
		print ("setLanguage for LanguageChangeObject");

		XmlNode rootNode = xml.FirstChild;
		print (xml.InnerXml);


		if (rootNode.HasChildNodes) {
			for (int i = 0; i < rootNode.ChildNodes.Count; i++) {
				
				System.Console.WriteLine(rootNode.ChildNodes[i].InnerText);
			}
		}



	}
}
