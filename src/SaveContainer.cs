/*
 * An XML-serializable list of SaveElement entries, written as a Saves element containing Save
 * items. Save writes the whole container to a file. Load and LoadFromText read it back through a
 * reader with DTDs prohibited and no resolver.
 */
using System.IO;
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;


[Serializable]
public class SaveContainer
{
    [XmlArray("Saves")]
    [XmlArrayItem("Save")]
    public SaveElement[] campainSaver;

    /// <summary>
    /// Prohibits DTD processing and removes the resolver, so loaded XML cannot declare entities or
    /// fetch external content.
    /// </summary>
    private static XmlReaderSettings SafeReaderSettings()
    {
        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }

    public void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        // FileMode.Create overwrites any existing file at the path.
        using (var stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static SaveContainer Load(string path)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        using (var stream = new FileStream(path, FileMode.Open))
        using (var reader = XmlReader.Create(stream, SafeReaderSettings()))
        {
            return serializer.Deserialize(reader) as SaveContainer;
        }
    }

    public static SaveContainer LoadFromText(string text)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        using (var reader = XmlReader.Create(new StringReader(text), SafeReaderSettings()))
        {
            return serializer.Deserialize(reader) as SaveContainer;
        }
    }
}
