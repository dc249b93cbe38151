/*
 * Handles the level's restart buttons and what a restart costs in lives. RestartGame chooses one
 * of four outcomes: a free reload after a win or during a tutorial, a return to the world map when
 * no lives remain, a heart-loss animation that takes a life and then reloads, or just a sound when
 * neither a jump nor a polygon change has happened. RestartGameLoseLife skips those checks and
 * takes a life whenever any remain. Analytics events are sent along these paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class RestartController : MonoBehaviour
{
    /// <summary>
    /// Resets the shared level UI: the heart text is set from the saved lives, and the no-lives
    /// panel and in-game heart animation are hidden.
    /// </summary>
    void Start()
    {
        LevelUIManager.instance.heartNum.text = SaveManager.instance.saveData.currentLives.ToString();
        LevelUIManager.instance.noLivesPanel.SetActive(false);
        LevelUIManager.instance.loseHeartAnimationInGameGO.SetActive(false);
    }

    public void RestartGame()
    {
        //first, record that they did in fact lose. This means they will not get a win badge
        ScoringManager.instance.RecordBadgeSituation();

        if (ScoringManager.instance.isWin || TutorialManager.instance.tutorialEnabled)
        {
            if (TutorialManager.instance.tutorialEnabled)
                AnalyticsManager.instance.TutorialRestart(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1);

            // SceneManager.LoadScene completes on a later frame, so the analytics call below still
            // runs.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            AnalyticsManager.instance.LevelRetry(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1);
        }
        else if (SaveManager.instance.saveData.currentLives <= 0)
        {
            StartCoroutine(PauseForReturnToWorldMap());
            AnalyticsManager.instance.LevelGiveUp(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1, LivesManager.instance.deathCount, LevelManager.instance.TimeTaken);
            LivesManager.instance.deathCount = 0;
        }
        else if (PlayerController.instance.currentPolygon.tag != "Current Polygon" || ScoringManager.instance.jumpCount > 0)
        {
            // Disabling the button stops repeated presses from taking more lives while the
            // animation plays.
            GetComponent<Button>().interactable = false;
            StartCoroutine(PlayHeartLostAnimation(LevelUIManager.instance.loseHeartAnimationInGame));
            LevelUIManager.instance.loseHeartAnimationInGameGO.SetActive(true);
            AnalyticsManager.instance.LevelRetry(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1);
        }
        else
        {
            AudioManager.instance.PlaySound(AudioManager.instance.shoot);
        }
    }

    public void RestartGameLoseLife()
    {
        // The button is locked at once because both branches below end in a scene load.
        GetComponent<Button>().interactable = false;

        //first, record that they did in fact lose. This means they will not get a win badge
        ScoringManager.instance.RecordBadgeSituation();

        if (SaveManager.instance.saveData.currentLives <= 0)
            StartCoroutine(PauseForReturnToWorldMap());
        else
            StartCoroutine(PlayHeartLostAnimation(LevelUIManager.instance.loseHeartAnimation));


    }

    IEnumerator PlayHeartLostAnimation(Animator anim)
    {
        anim.SetTrigger("Lose Heart");
        // The life is taken 0.25 s into the animation, and then the rest of the current state's
        // length is waited out; with a 1.0 s state, that is 0.25 s, then the life change, then
        // 0.75 s, then the ad check and the reload.
        float timeSpace = 0.25f;

        yield return new WaitForSeconds(timeSpace);
        LivesManager.instance.ChangeCurrentLives(-1);
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length - timeSpace);

        AnalyticsManager.instance.LevelLifeUsed(1, "restart");
        PlayAd();
        LoadingManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    IEnumerator PauseForReturnToWorldMap()
    {
        LevelUIManager.instance.noLivesPanel.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        // The world map is loaded by name 0.5 s after the no-lives panel appears.
        SceneManager.LoadScene("World Map");
    }

    void PlayAd()
    {
        // Offline devices neither see an ad nor add to the restart count; online devices always
        // count the restart, whether or not an ad was shown.
        if (AdsManager.instance.IsInternetConnected())
        {
            Debug.Log("Monetization - Device is online...");
            if (LivesManager.instance.CanViewAdAfterRestarts())
            {
                Debug.Log("Monetization - Can watch the ads!");
                AdsManager.instance.ShowInterstial();
            }
            Debug.Log("Monetization - Adding restart count...");
            LivesManager.instance.AddRestartCount();
        }
    }
}
