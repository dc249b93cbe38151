/*
 * Serializable player progress. It covers currency, volumes, first-run flags, lives, per-level
 * star values, the exit time and play stats. The constructor sets the defaults for a new game.
 * levelStars maps a level index to a stored value. The level methods read, set and remove entries,
 * and a missing entry reads as 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class SaveData
{
    // Iteam Data ------------
    public Currency currency;
    public float sfxVolume = 1.0f;
    public float musicVolume = 1.0f;

    public bool firstTimeOpen;
    public bool firstScreenWrap;

    // Currency and Level Unlocking Data -------------
    public int currentLives;
    public int currentMaxLives;
    public float currentWaitLifeTime;
    public Dictionary<int, int> levelStars;

    // Date and Exit Time Data -----------
    public DateTime savedExitTime; 

    // Stat Data
    public float timeSpentPlaying;
    public int totalDeaths;
    public int totalCompletions;
    public int adsWatched;
    public SaveData()
    {
        currency = new Currency(0, 0, 0);
        // A new save starts with 200 collectables and no coins or stars.
        currency.collectables = 200;
        firstTimeOpen = true;
        firstScreenWrap =  true;

        currentMaxLives = 20; //Base size for lives (lives will exceed base size)
        currentLives = currentMaxLives;
        // This works out to 500.
        currentWaitLifeTime = (5 * 100);

        levelStars = new Dictionary<int, int>();

        savedExitTime = new DateTime();

        sfxVolume = 1.0f;
        musicVolume = 1.0f;
        timeSpentPlaying = 0.0f;
    }

    #region Level Data
        public int ValidateLevelStars(int levelIndex)
        {
            int currentStars = 0;

            if(levelIndex < 0)
            {
                // Negative indexes read the entry for level 0.
                levelIndex = 0; // Tutorial check
            }
            
            // TryGetValue already writes the found value into currentStars and leaves 0 when the
            // key is absent.
            if (levelStars.TryGetValue(levelIndex, out currentStars))
            {
                currentStars = levelStars[levelIndex];
            }

            return currentStars;
        }

        public int GetTotalNumberOfStars()
        {
            int stars = 0;

            Dictionary<int, int>.ValueCollection values = levelStars.Values;
            foreach(int s in values)
            {
                // Stored values are weighted 1→1, 2→2, 3→2 and 4→3, and any other value adds
                // nothing; for example {0:4, 1:2} totals 5.
                switch(s)
                {
                    case 1: 
                        stars++;
                        break;
                    case 2: 
                        stars += 2;
                        break;
                    case 3: 
                        stars += 2;
                        break;
                    case 4: 
                        stars += 3;
                        break;
                }
            }

            return stars;
        }

        public void UnlockLevel(int levelIndex)
        {
            // 4 or 3 indicates completion of level and next level unlocked.
            levelStars[levelIndex] = 4;
        }

        public void LockLevel(int levelIndex)
        {
            int value;
            // Once removed, the level reads as 0 in ValidateLevelStars and adds nothing to the
            // total.
            if(levelStars.TryGetValue(levelIndex, out value))
            {
                levelStars.Remove(levelIndex);
            }
        }

        public void UnlockAllLevels(int totalLevels)
        {
            // Sets indexes 0 through totalLevels − 1 to 4, overwriting any earlier value.
            for(int i = 0; i < totalLevels; i++)
            {
                levelStars[i] = 4;
            }
        }

        public void LockAllLevels(int totalLevels)
        {
            int value;
            // Counts down from totalLevels to 0 inclusive, so passing 8 clears keys 0 through 8.
            for(int i = totalLevels; i >= 0; i--)
            {
                if(levelStars.TryGetValue(i, out value))
                {
                    levelStars.Remove(i);
                }
            }
        }
    #endregion //Level Data
}
