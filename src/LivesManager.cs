/*
 * Keeps the player's life count between 0 and a maximum, restores lives over time with a
 * countdown, and counts restarts to decide when an ad may be offered. Lives and the remaining wait
 * are stored in SaveManager's save data. SetupLives and SetupWaitTime load them and credit lives
 * for time passed, and Update then counts down each frame until a life is added.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class LivesManager : SingletonSerialized<LivesManager> {
    [Header("Life Stats")]
    [SerializeField, DisplayAsString] int _currentLives;
    public int currentLives { get { return _currentLives; } }
    [SerializeField, DisplayAsString] int _currentMaxLives;
    public int currentMaxLives { get { return _currentMaxLives; } }
    public bool debugInfo;

    [Header("Wait Life Settings"), InfoBox("Set the time for player to wait for a new life to be added.")]
    public int waitTimeMin = 10;
    public int waitTimeSec;
    [SerializeField, DisplayAsString] float currentWaitTimerCount;
    [SerializeField, DisplayAsString] float totalWaitTimerCount;
    /// <summary>
    /// The full wait in seconds; with the default 10 minutes and 0 seconds this is 600. It must not
    /// be 0, since SetupWaitTime divides by it.
    /// </summary>
    int totalWaitTimeSec { get { return (waitTimeMin * 60) + waitTimeSec; } }

    [Header("Restart Monetization Settings"), InfoBox("These settings runs only for monetization purposes.")]
    public int restartMaxCount = 8;
    public int restartMinCount = 4;
    [SerializeField, DisplayAsString] int _restartCount;
    [SerializeField, DisplayAsString] int _restartAdViewCount = 5;

    public int deathCount;

    /// <summary>
    /// Saving on quit and on pause keeps the remaining wait for the next SetupWaitTime.
    /// </summary>
    void OnApplicationQuit() {
        SaveWaitTime();
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            SaveWaitTime();
        }
    }

    void Update() {
        WaitLifeBehavior();
    }

    public void SetupLives() {
        _currentLives = SingletonSerialized<SaveManager>.instance.saveData.currentLives;
        _currentMaxLives = SingletonSerialized<SaveManager>.instance.saveData.currentMaxLives;
    }

    /// <summary>
    /// Retrieves the wait time from the SaveData.
    /// </summary>
    public void SetupWaitTime() {
        // At full lives no countdown runs, so the timer is held at the full wait.
        if (_currentLives == _currentMaxLives) {
            totalWaitTimerCount = currentWaitTimerCount = totalWaitTimeSec;
            return;
        }

        totalWaitTimerCount = SingletonSerialized<SaveManager>.instance.saveData.currentWaitLifeTime;
        // Retrieves amount of time game started in seconds. 
        float timePassed = (float)Singleton<TimeManager>.instance.GetTimeDifference().TotalSeconds;
        // Each whole wait that has elapsed gives one life, and the leftover time comes off the
        // saved wait. With a 600 s wait, 1500 s passed gives 2 lives and 300 s left over, so a
        // saved 400 becomes 100. A result of 0 or below is turned into a life by the next
        // WaitLifeBehavior.
        int livesToAdd = (int)timePassed / totalWaitTimeSec;
        if (livesToAdd > 0) {
            ChangeCurrentLives((int)livesToAdd);
        }
        totalWaitTimerCount -= timePassed - (totalWaitTimeSec * livesToAdd);
        currentWaitTimerCount = totalWaitTimerCount;

        if (debugInfo) {
            Debug.Log("Number of lives to add at start is: " + livesToAdd);
            Debug.Log("Time passed is: " + timePassed);
            Debug.Log("Total Wait Timer Count is: " + totalWaitTimerCount);
        }
    }

    public void SetupRestartCount() {
        ResetRestartCount();
    }

    void WaitLifeBehavior() {
        if (_currentLives == _currentMaxLives) {
            totalWaitTimerCount = currentWaitTimerCount = totalWaitTimeSec;
            return;
        }

        // #Logic
        // If total is still the default total time, then it's not modified.
        // choose to go by original wait timer count.
        // If it's already modified, then it's already caleculated with time diff.
        // so we take absolute time difference.
        currentWaitTimerCount = (totalWaitTimerCount == totalWaitTimeSec) ? currentWaitTimerCount - Time.deltaTime : (totalWaitTimerCount - Time.unscaledTime);
        currentWaitTimerCount = Mathf.Clamp(currentWaitTimerCount, 0, totalWaitTimeSec);

        if (currentWaitTimerCount <= 0) {
            ChangeCurrentLives(1);

            //Calls Analytics
            Singleton<AnalyticsManager>.instance.LifeGained(1, "timer");

            if (debugInfo) {
                Debug.Log("+1 life after waiting!");
            }
            // Resetting both to the full wait switches the countdown back to the deltaTime branch.
            totalWaitTimerCount = currentWaitTimerCount = totalWaitTimeSec;
            //Sets new data in SaveData.
            SaveWaitTime();
        }
    }

    private void SaveWaitTime() {
        // Rounded up, e.g. 12.3 s remaining is saved as 13.
        SingletonSerialized<SaveManager>.instance.saveData.currentWaitLifeTime = Mathf.Ceil(currentWaitTimerCount);
        if (debugInfo) {
            Debug.Log("Saved Current Wait Time: " + SingletonSerialized<SaveManager>.instance.saveData.currentWaitLifeTime);
        }
        SingletonSerialized<SaveManager>.instance.Save();
    }

    public float GetWaitTimeCounter() {
        return currentWaitTimerCount;
    }

    public void ChangeCurrentLives(int amount) {
        _currentLives += amount;
        // Lives stay within 0 and the maximum: 4 lives with a maximum of 5, plus 3, gives 5. Each
        // change is saved at once.
        _currentLives = Mathf.Clamp(_currentLives, 0, _currentMaxLives);
        SingletonSerialized<SaveManager>.instance.saveData.currentLives = currentLives;
        SingletonSerialized<SaveManager>.instance.Save();

        //Calls analytics if losing lives.
        if (amount < 0) {
            Singleton<AnalyticsManager>.instance.LivesUsedSession(Mathf.Abs(amount));
        }
    }

    public void AddLivesWithAd(int addLivesNum) {
        //shows ad and adds lives
        if (addLivesNum < 0) {
            return;
        }
        // When a connection is reported, lives are added right after the ShowVideoAds call
        // returns; without one, nothing happens.
        if (!SingletonSerialized<AdsManager>.instance.IsInternetConnected()) {
            return;
        }
        SingletonSerialized<AdsManager>.instance.ShowVideoAds();
        ChangeCurrentLives(addLivesNum);

        //Calls analytics.
        Singleton<AnalyticsManager>.instance.LifeGained(addLivesNum, "ad");
    }

    public void AddRestartCount() {
        _restartCount++;
    }

    public bool CanViewAdAfterRestarts() {
        // Returns true once restarts reach the threshold, which also resets the count and draws a
        // new threshold.
        if (_restartCount >= _restartAdViewCount) {
            ResetRestartCount();
            return true;
        }
        else {
            return false;
        }
    }

    private void ResetRestartCount() {
        _restartCount = 0;
        // The int overload of Random.Range excludes its maximum, hence the +1, so the defaults
        // give a threshold from 4 to 8.
        _restartAdViewCount = Random.Range(restartMinCount, restartMaxCount + 1);
    }
}
