using UnityEngine;
using UnityEngine.UI;

public class StarAppear : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject emptyStar2;
    public GameObject emptyStar3;

    public Text star2Text;
    public Text star3Text;

    private string starCoinSprite = "Collected All Coins!";
    private string emptyStarCoin = "Collected All Coins!";
    private string starJumpSprite = "Fewest Leaps!";
    private string emptyStarJump = "Fewest Leaps!";

    private float revealSpeed = 0.5f;

    private void Start()
    {
        // The inspector references are replaced with LevelUIManager's stars; starHoles[0] is the
        // hole for the second star.
        star1 = LevelUIManager.instance.stars[0];
        star2 = LevelUIManager.instance.stars[1];
        star3 = LevelUIManager.instance.stars[2];

        emptyStar2 = LevelUIManager.instance.starHoles[0];
        emptyStar3 = LevelUIManager.instance.starHoles[1];

        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
        emptyStar2.SetActive(false);
        emptyStar3.SetActive(false);
    }

    /// <summary>
    /// Reveals stars one by one with revealSpeed pauses. The third star is only possible when coins
    /// exactly equal the goal. numStars counts 1 for completion, then 2 more for coins and jumps,
    /// or 1 more for coins alone; e.g. complete, all coins and too many jumps gives 2.
    /// </summary>
    public System.Collections.IEnumerator PauseForStarAppear()
    {
        int numStars = 0;

        // If the player has reached the objective, acquire a star
        if (ScoringManager.instance.completeGoalMet)
        {
            star1.SetActive(true);
            yield return new WaitForSeconds(revealSpeed);

            numStars = 1;
        }

        // If the player has collected all the coins, acquire the star
        if (ScoringManager.instance.collectibleCount == ScoringManager.instance.coinGoal)
        {
            star2Text.text = starCoinSprite;
            star2.SetActive(true);
            yield return new WaitForSeconds(revealSpeed);

            // If the player has reached the minimum set Jumps/Hops then acquire the star
            if (ScoringManager.instance.jumpCount <= ScoringManager.instance.jumpGoal)
            {
                star3Text.text = starJumpSprite;
                star3.SetActive(true);

                numStars += 2;
            }
            else  // If the player missed/has not reached the minimum set Jumps/Hops then give an empty star
            {
                star3Text.text = emptyStarJump;
                emptyStar3.SetActive(true); 
                numStars++;
            }
        } 
        else // If the player missed/has not reached all the coins, give empty stars
        {
            star2Text.text = emptyStarCoin;
            star3Text.text = emptyStarJump;
            emptyStar2.SetActive(true);
            yield return new WaitForSeconds(revealSpeed);
            emptyStar3.SetActive(true);
            yield return new WaitForSeconds(revealSpeed);
        }

        // The counter is raised even when no star is earned and is only written to disk by the
        // next Save.
        SaveManager.instance.saveData.totalCompletions++;

        AnalyticsManager.instance.LevelCompleted(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1, numStars, ScoringManager.instance.jumpCount, 
            ScoringManager.instance.collectibleCount, LivesManager.instance.deathCount, LevelManager.instance.TimeTaken);

        if (TutorialManager.instance.tutorialEnabled)
        {
            AnalyticsManager.instance.TutorialCompleted(LevelManager.instance.CurrWorldIndex, LevelManager.instance.CurrLevelIndex + 1, LevelManager.instance.TimeTaken);
        }
    }
}
