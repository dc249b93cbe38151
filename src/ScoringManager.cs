using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.UI;

/// <summary>
/// Class to set up scoring system in the game. Controls badges process and system, goals of the certain level, level status in certain period of time, and other properties related to scoring system in the game. 
/// </summary>
public class ScoringManager : SingletonSerialized<ScoringManager>
{
    /// <summary>
    /// If checked, custom goal in the level is on. We have to set custom goals when this variable is checked. 
    /// </summary>
    [Space(10)]
    [InfoBox("To enter custom goals, check this variable.")]
    public bool customGoals = false;     
    
    /// <summary>
    /// Custom goals of the collect coins necessary to achieve complete level. Coins are the collectibles in the level.
    /// </summary>
    [EnableIf("customGoals")]
    public int coinGoal;                  
    
    /// <summary>
    /// Custom goals of the minimum jump necessary to achieve complete level.
    /// </summary>
    [EnableIf("customGoals")]
    public int jumpGoal;

    /// <summary>
    /// Collectible counter which represents current collectibles in the level taken by player. Displayed in LevelUIManager.cs.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [InfoBox("Progression or scoring status of the current Level by player.")]
    [DisplayAsString]
    public int collectibleCount;         
    
    /// <summary>
    /// Counter used for counting minimum jump necessary to achieve complete level. Displayed in LevelUIManager.cs.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public int jumpCount;

    /// <summary>
    /// Checks whether player earn 2 badges or not. Used for refreshing badge. Refreshing badge means, to change the earned badge to more valuable badge.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public bool twoBadges;

    /// <summary>
    /// Checks whether player win or not.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public bool completeGoalMet;

    /// <summary>
    /// Checks whether player achieve jump goal or not. jumpGoal is custom designed.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public bool jumpGoalMet;

    /// <summary>
    /// Checks whether player achieve coin goal or not. coinGoal is custom designed.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public bool coinGoalMet;

    /// <summary>
    /// Checks whether player win or not for determining whether player is win or lose.
    /// </summary>
    [FoldoutGroup("Score Stats")]
    [DisplayAsString]
    public bool isWin;

    private int currentLevelIndex;
    private int badgeSituation;
    private int collectiblesNum;
    private Text coinTextAfterWin;

    /// <summary>
    /// Sets up the Scoring Manager.
    /// </summary>
    public void SetupScoringManager()
    {
        // Earned goal flags are restored from the save before goals and score texts are set.
        SetBadgeSituation();

        // With customGoals checked, the goals entered in the inspector are kept.
        if (!customGoals)
        {
            SetGoals();
        }

        coinTextAfterWin = LevelUIManager.instance.coinTextAfterWin;
        LevelUIManager.instance.jumpScoreText.text = jumpCount + "/" + jumpGoal.ToString();
        LevelUIManager.instance.coinScoreText.text = collectibleCount + "/" + coinGoal.ToString();
        LevelUIManager.instance.levelCompletePanel.SetActive(false);
    }

    /// <summary>
    /// Sets the goal according to badge level.
    /// </summary>
    private void SetGoals()
    {
        // There is no break, so if several levels count as current the last one wins; if none
        // does, the goals keep their previous values.
        for (int i = 0; i < LevelManager.instance.levelsData.levels.Count; i++)
        {
            if (Utilities.IsLevelCurrent(LevelManager.instance.levelsData.levels[i]))
            {
                coinGoal = LevelManager.instance.levelsData.levels[i].collectablesGoal;
                jumpGoal = LevelManager.instance.levelsData.levels[i].jumpsGoal;
            }
        }
    }

    /// <summary>
    /// Sets the overall badge situation that the player has been able to complete.
    /// </summary>
    private void SetBadgeSituation()
    {
        currentLevelIndex = LevelManager.instance.CurrLevelIndex;
        badgeSituation = SaveManager.instance.saveData.ValidateLevelStars(currentLevelIndex);
        // Analytics takes a 1-based level number, hence the + 1.
        AnalyticsManager.instance.LevelStart(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1);

        if (TutorialManager.instance.tutorialEnabled)
        {
            AnalyticsManager.instance.TutorialStart(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1);
        }

        // Stored badge codes: 1 is complete, 2 adds coins, 3 adds jumps, 4 is all three. Cases 1
        // to 4 only set flags to true, and any other code clears all three.
        switch (badgeSituation)
        {
            default:
                coinGoalMet = false;
                jumpGoalMet = false;
                completeGoalMet = false;
                break;
            case 1:
                completeGoalMet = true;
                break;
            case 2:
                completeGoalMet = true;
                coinGoalMet = true;
                break;
            case 3:
                completeGoalMet = true;
                jumpGoalMet = true;
                break;
            case 4:
                completeGoalMet = true;
                coinGoalMet = true;
                jumpGoalMet = true;
                break;
        }
    }

    /// <summary>
    /// Checks whether custom made levels are achieved or not.
    /// </summary>
    public void CheckGoalsMet()
    {
        // Flags are only ever set to true here. The jump goal is a maximum, e.g. 5 jumps against a
        // goal of 6 meets it.
        if (collectibleCount >= coinGoal)
        {
            coinGoalMet = true;
        }

        if (jumpCount <= jumpGoal)
        {
            jumpGoalMet = true;
        }
    }

    /// <summary>
    /// Set the variables and hide/unhide objects for preparing win situation. Win situation means, player has achieve all the level goals.
    /// </summary>
    /// <param name="currentPolygon">Current polygon object.</param>
    /// <param name="player">Player which will follow certain movement if achieve the win situation.</param>
    public void PauseForWin(GameObject currentPolygon, GameObject player)
    {
        // The isWin guard makes the sound, UI, badge save and star reveal happen once per level;
        // reparenting and rotation still run on every call.
        if(!isWin)
        {
            isWin = true;
            AudioManager.instance.PlaySound(AudioManager.instance.win);

            LevelUIManager.instance.retryButton.gameObject.SetActive(false);
            LevelUIManager.instance.pauseButton.gameObject.SetActive(false);
            LevelUIManager.instance.hintButton.gameObject.SetActive(false);

            LevelUIManager.instance.levelCompletePanel.SetActive(true);

            collectiblesNum = CurrencyManager.instance.currency.collectables;
            coinTextAfterWin.text = collectiblesNum.ToString();

            // Badges are saved before the star reveal coroutine starts.
            RecordBadgeSituation();
            StartCoroutine(LevelUIManager.instance.GetComponent<StarAppear>().PauseForStarAppear());
        }

        // Parenting the player to the polygon makes it turn with the polygon.
        player.transform.parent = currentPolygon.transform;
        StartCoroutine(ContinuousRotation(currentPolygon));
    }

    /// <summary>
    /// Sets the lose situation and hide certain object in LevelUIManager.
    /// </summary>
    public void Lose()
    {
        // The death is counted before the fail analytics call, so the reported count includes it.
        LivesManager.instance.deathCount++;
        AudioManager.instance.PlaySound(AudioManager.instance.die);

        RecordBadgeSituation();
        AnalyticsManager.instance.LevelFail(LevelManager.instance.CurrWorldIndex, currentLevelIndex + 1, LivesManager.instance.deathCount, LevelManager.instance.TimeTaken);

        if (TutorialManager.instance.tutorialEnabled)
        {
            AnalyticsManager.instance.TutorialFail(LevelManager.instance.CurrWorldIndex, currentLevelIndex + 1, LivesManager.instance.deathCount);
        }

        // The live score texts are copied into the result panel.
        LevelUIManager.instance.jumpResultText.text = LevelUIManager.instance.jumpScoreText.text;
        LevelUIManager.instance.coinResultText.text = LevelUIManager.instance.coinScoreText.text;

        LevelUIManager.instance.retryButton.gameObject.SetActive(false);
        LevelUIManager.instance.pauseButton.gameObject.SetActive(false);
        LevelUIManager.instance.hintButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Keeps rotating the polygon around its forward axis.
    /// </summary>
    /// <param name="currentPolygon">Polygon to rotate.</param>
    private System.Collections.IEnumerator ContinuousRotation(GameObject currentPolygon)
    {
        // The loop never ends on its own and stops only when the coroutine is stopped or this
        // object is disabled. A 0.01 s wait resumes on the next frame, so it turns about 5 degrees
        // per frame, roughly 300 degrees per second at 60 fps.
        while (true)
        {
            currentPolygon.transform.Rotate(Vector3.forward, 5f);
            yield return new WaitForSeconds(0.01f);
        }
    }
    
    /// <summary>
    /// Records the Badge Completion so that we can call it for analytics purposes.
    /// </summary>
    public void RecordBadgeSituation()
    {
        // The code before any upgrade is kept so a first completion can be detected.
        int levelsBadgeInfo = badgeSituation;

        // Codes only move upward, e.g. a stored 2 plus the jump goal this run becomes 4. Code 4 is
        // left as is, and from code 0 nothing is recorded unless the level goal is met.
        switch (badgeSituation)
        {
            default:
                if(coinGoalMet && jumpGoalMet && completeGoalMet)
                {
                    twoBadges = true;
                    badgeSituation = 4;
                }
                else if(!coinGoalMet && jumpGoalMet && completeGoalMet)
                {
                    twoBadges = true;
                    badgeSituation = 3;
                }
                else if(coinGoalMet && !jumpGoalMet && completeGoalMet)
                {
                    twoBadges = true;
                    badgeSituation = 2;
                }
                else if(!coinGoalMet && !jumpGoalMet && completeGoalMet)
                {
                    twoBadges = false;
                    badgeSituation = 1;
                }
                break;
            case 1:
                if (coinGoalMet && !jumpGoalMet)
                {
                    twoBadges = true;
                    badgeSituation = 2;
                }
                else if (jumpGoalMet && !coinGoalMet)
                {
                    twoBadges = true;
                    badgeSituation = 3;
                }               
                else if (coinGoalMet && jumpGoalMet)
                {
                    badgeSituation = 4;
                }
                break;
            case 2:
                if (jumpGoalMet)
                {
                    badgeSituation = 4;
                }
                break;
            case 3:
                if (coinGoalMet)
                {
                    badgeSituation = 4;
                }
                break;
        }

        // First-complete analytics fire only when the code goes from 0 to any badge.
        if(levelsBadgeInfo == 0 && badgeSituation > 0) 
        {
            AnalyticsManager.instance.LevelFirstComplete(LevelManager.instance.CurrWorldIndex, currentLevelIndex + 1);
        }
        if(SaveManager.instance.saveData.levelStars.ContainsKey(currentLevelIndex))
        {           
            SaveManager.instance.saveData.levelStars[currentLevelIndex] = badgeSituation;
        }
        else
        {
            SaveManager.instance.saveData.levelStars[currentLevelIndex] = badgeSituation;
        }

        Debug.Log("Saved the level: " + (currentLevelIndex + 1) + ", Count in savedata: " + SaveManager.instance.saveData.levelStars.Count);
        // The new code is written to disk right away.
        SaveManager.instance.Save();
    }

    /// <summary>
    /// Adds jump to the jump goal and redraw the score for the jump.
    /// </summary>
    /// <param name="amount">Jump amount.</param>
    public void ChangeJumpScore(int amount)
    {
        jumpCount += amount;
        LevelUIManager.instance.jumpScoreText.text = jumpCount + "/" + jumpGoal.ToString();
    }

    /// <summary>
    /// Collects coins and add it to the coin goal. Add s the coin to the Collectables currency.
    /// </summary>
    /// <param name="amount">Collectable amount.</param>
    public void ChangeCollectablesScore(int amount)
    {
        collectibleCount += amount;
        LevelUIManager.instance.coinScoreText.text = collectibleCount + "/" + coinGoal.ToString();
       
        // Collected amounts also go into the persistent currency, as the first Currency argument.
        CurrencyManager.instance.AddCurrency(new Currency(amount, 0, 0));
    }

    /// <summary>
    /// Setter method of completeGoalMet variable.
    /// </summary>
    /// <param name="b">boolean</param>
    public void SetCompleteGoal(bool b)
    {
        completeGoalMet = b;
    }

    /// <summary>
    /// Sets the goals using editor.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        // In edit mode, selecting the object pulls goals from the level data so the inspector
        // shows them.
        if (!Application.isPlaying && !customGoals)
        {
            SetGoals();
        }
    }

}
