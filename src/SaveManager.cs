/*
 * A scene singleton, found lazily, that holds the SaveContainer and reads or writes it as
 * campain.xml in Application.persistentDataPath.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using Object=UnityEngine.Object;


[Serializable]
public class SaveManager : MonoBehaviour
{
    private static SaveManager _instance;

    public SaveContainer saveData;
    
    public static SaveManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SaveManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Any failure while reading, such as a missing or malformed file, is swallowed, and saveData
    /// keeps its previous value.
    /// </summary>
    public void LoadData()
    {
        try
        {
            saveData = SaveContainer.Load(Path.Combine(Application.persistentDataPath, "campain.xml"));
        }
        catch
        {
        }
    }

    public void SaveData()
    {
        saveData.Save (Path.Combine(Application.persistentDataPath, "campain.xml"));
    }

    
    public void Start()
    {
    }
}
