/*
 * Shows the saved life count in a UI text and changes it by a given amount, capping it at 20, then
 * asks LivesManager to refresh; the ad variant shows a video ad if one is available and then adds
 * five lives.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class AddHeart : MonoBehaviour
{
    public Text heartNum;

    private void Awake()
    {
        if (heartNum == null)
            heartNum = LevelUIManager.instance.heartNum;

        heartNum.text = SaveManager.instance.saveData.currentLives.ToString();
    }

    public void AddLives(int amount)
    {
        // Gains are skipped once lives reach 20, while negative amounts always pass; for example,
        // 18 plus 5 gives 23, which is clamped to 20.
        if (SaveManager.instance.saveData.currentLives < 20 || amount < 0)
        {
            if (SaveManager.instance.saveData.currentLives + amount >= 20)
                SaveManager.instance.saveData.currentLives = 20;
            else
                SaveManager.instance.saveData.currentLives += amount;
            heartNum.text = SaveManager.instance.saveData.currentLives.ToString();
            LivesManager.instance.SetupLives();
        }
    }

    public void AddHeartWithAD()
    {
        //If ad available, it will be showed before the action.
        if (HZVideoAd.IsAvailable())
            HZVideoAd.Show();
        // Lives are added right after Show is called, whether or not an ad was available.
        AddLives(5);
    }

}
