/*
 * Deserializes a Root document made of repeated LanguageItem elements, either from a file path or
 * from a Unity TextAsset. Both routes use the same XmlSerializer type and the same reader
 * settings.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// With no XML attributes, each public read-write property maps to a child element of the same
/// case-sensitive name, e.g. title.
/// </summary>
public class LanguageItem {
    public string id { set; get; }

    public string title { set; get; }

    public string text { set; get; }

    public string imagePath { set; get; }

    public string videoPath { set; get; }
}

[XmlRoot("Root")]
public class Root {
    /// <summary>
    /// XmlElement on the array means the items sit directly under Root, with no wrapping list
    /// element.
    /// </summary>
    [XmlElement("LanguageItem")]
    public LanguageItem[] languageItemArray;
}

public static class XMLLoader {
    public static Root readXML(string path)
    {
        // Create an instance of the XmlSerializer specifying type.
        XmlSerializer serializer = new XmlSerializer(typeof(Root));
        // A file to read from.
        using (TextReader reader = new StreamReader(path))
        {
            // DTDs are skipped and no external resources are resolved. Deserialize throws
            // InvalidOperationException on malformed XML.
            XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
            Root wholeXML = (Root)serializer.Deserialize(xmlReader);
            reader.Close();
            return wholeXML;
        }
    }

    public static Root readTextAssetXML(TextAsset xml)
    {
        // Create an instance of the XmlSerializer specifying type.
        XmlSerializer serializer = new XmlSerializer(typeof(Root));
        StringReader reader = new StringReader(xml.text);
        // Reads from the asset's in-memory text instead of from a file.
        XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
        Root wholeXML = (Root)serializer.Deserialize(xmlReader);

        return wholeXML;
    }
}
