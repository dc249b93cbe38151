using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Sirenix.OdinInspector;
using UnityEngine.Events;

/// <summary>
/// SaveManager is used to handle all data in the Save data. Save data will be created in User/AppData/LocalLow/GAMENAME/playerData.dat.
/// </summary>
public class SaveManager : SingletonSerialized<SaveManager>
{
    [Title("Save Data", "Contains all data from the game.")]
    public SaveData saveData;

    [HideInInspector]
    public UnityEvent OnSaveData = new UnityEvent();
    [HideInInspector]
    public UnityEvent OnNewData = new UnityEvent();

    /// <summary>
    /// Deletes previous data and load the default state of data.
    /// </summary>
    public void DefaultReset()
    {
        // Delete writes a default file, Load reads it back, and Save then lets OnSaveData
        // listeners write into it.
        Delete();
        Load();
        Save();
    }

    /// <summary>
    /// Awake method. On Awake, Load method will be called.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Loading in Awake fills saveData before other objects read it in their Start.
        Load();
    }

    /// <summary>
    /// Save method which will serialize the saveData variable in SaveManager.cs and will become serialization of object in "playerData.dat". BinaryFormatter is used for format data. FileStream is used for input and output of data.
    /// </summary>
    public void Save()
    {
        // Listeners run before serialization, so whatever they write into saveData is included in
        // the file.
        OnSaveData.Invoke();
        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create overwrites any existing save file.
        FileStream stream = File.Create(GLOBALS.PATH_SAVE_DATA);
        formatter.Serialize(stream, saveData);
        stream.Close();
    }

    /// <summary>
    /// Serializatation data to saveData variable. BinaryFormatter is used for format data. FileStream is used for input and output of data.
    /// </summary>
    public void Load()
    {
        if (File.Exists(GLOBALS.PATH_SAVE_DATA))
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (FileStream stream = File.Open(GLOBALS.PATH_SAVE_DATA, FileMode.Open))
                {
                    saveData = (SaveData)formatter.Deserialize(stream);
                }
            }
            catch
            {
                // Any read or deserialize failure replaces the file with default data and reads it
                // again.
                Delete();
                Load();
                Debug.LogError("Failed to load correctly, deleting data and reloading");
            }
        }
        else
        {
            // On first run there is no file, so default data is created, announced and written to
            // disk at once.
            saveData = new SaveData();
            OnNewData.Invoke();
            Save();
        }
    }

    /// <summary>
    /// Deletes data in file "playerData.dat" and reserialize previous saveData variable to empty, default saveData variable.
    /// </summary>
    public void Delete()
    {
        if (File.Exists(GLOBALS.PATH_SAVE_DATA))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            File.Delete(GLOBALS.PATH_SAVE_DATA);
            FileStream stream = File.Create(GLOBALS.PATH_SAVE_DATA);
            saveData = new SaveData();
            formatter.Serialize(stream, saveData);
            stream.Close();

            OnNewData.Invoke();
        }
    }

    /// <summary>
    /// MonoBehavior method when Application is quit. In this case, save method is called.
    /// </summary>
    private void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// MonoBehavior method when Application is on pause. In this case, save method is called.
    /// </summary>
    /// <param name="status">Status of application pausation.</param>
    private void OnApplicationPause(bool status)
    {
        // Saves only when the app is being paused, not when it resumes.
        if(status)
        {
            Save();
        }
    }
}

/// <summary>
/// Save data path directory
/// </summary>
public static class GLOBALS
{
    /// <summary>
    /// Save data path directory string. Will be in User/AppData/LocalLow/GAMENAME/playerData.dat
    /// </summary>
	public static readonly string PATH_SAVE_DATA = Application.persistentDataPath + "/playerData.dat";
}
