using UnityEngine;
using System;

public class TimeManager : Singleton<TimeManager>
{
    /// <summary>
    /// Will invoke a GameEvent once TimeManager has been setup.
    /// </summary>
    public GameEvent OnTimeSetup;

    /// <summary>
    /// Toggles if debug information should be logged.
    /// </summary>
    public bool debugInfo;

    [HideInInspector]
    DateTime _openTime;

    [HideInInspector]
    DateTime _lastExitTime;

    [HideInInspector]
    TimeSpan _timeDifference;

    private void OnApplicationQuit()
    {
        SaveTime();
    }

    private void OnApplicationPause(bool pause)
    {
        // Saves only when the app is being paused, not when it resumes.
        if (pause)
        {
            SaveTime();
        }
    }

    void Start()
    {
        SetupTime();
    }

    /// <summary>
    /// Setup TimeManager by grabbing the open time and last time it was closed.
    /// </summary>
    void SetupTime()
    {
        // DateTime.Now is local time, so a clock or time zone change between sessions can make the
        // difference negative.
        _openTime = DateTime.Now;
        // Relies on SaveManager having loaded saveData, which it does in its Awake.
        _lastExitTime = SingletonSerialized<SaveManager>.instance.saveData.savedExitTime;
        _timeDifference = _openTime.Subtract(_lastExitTime);

        if (OnTimeSetup != null)
        {
            // Runs after the difference is computed, so listeners can already read
            // GetTimeDifference.
            OnTimeSetup.Invoke();
        }

        if (debugInfo)
        {
            Debug.Log("Current Open Time: " + _openTime);
            Debug.Log("Last Previous Open Time: " + _lastExitTime);
        }
    }

    /// <summary>
    /// Saves the DateTime of the time the app was closed.
    /// </summary>
    void SaveTime()
    {
        DateTime currentExitTime = DateTime.Now;
        SingletonSerialized<SaveManager>.instance.saveData.savedExitTime = currentExitTime;
        // Writes the whole save file at once, not only the exit time.
        SingletonSerialized<SaveManager>.instance.Save();

        if (debugInfo)
        {
            Debug.Log("Saved Exit Time: " + SingletonSerialized<SaveManager>.instance.saveData.savedExitTime);
        }
    }

    /// <summary>
    /// Get the DateTime of when the user opened the app.
    /// </summary>
    /// <returns>DateTime of when the app was opened.</returns>
    public DateTime GetOpenTime()
    {
        return _openTime;
    }

    /// <summary>
    /// Get the last recorded DateTime of when the app was closed.
    /// </summary>
    /// <returns>DateTime of last time the app was closed.</returns>
    public DateTime GetLastTimeExit()
    {
        return _lastExitTime;
    }

    /// <summary>
    /// Get the difference between the current and last exit time.
    /// </summary>
    /// <returns>Difference of time between current and last exit time represented in TimeSpan.</returns>
    public TimeSpan GetTimeDifference()
    { 
        return _timeDifference;
    }
}
