/*
 * Each frame this checks whether the player's position falls outside the camera's 0 to 1 viewport
 * rectangle. It fires OnCameraEdge once per exit and re-arms when the player is back in view. It
 * also shakes the camera by jittering its local position for shakeDuration seconds. The remaining
 * public methods drive the continue and double-coin buttons: they show a video ad when one is
 * available, adjust collectables through CurrencyManager and toggle LevelUIManager objects. ExitAd
 * sets isDead and clears checkIsLose half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Heyzap;
using Sirenix.OdinInspector;

public class CameraController : Singleton<CameraController>
{
    [HideInInspector]
    public Camera mainCamera;

    [Header("Shake Settings")]
    [TooltipAttribute("The amount of time that shakes will last")]
    public float shakeDuration = 0.15f;
    public float shakeAmount = 0.2f; //the range you'd expect a charcter to move during

    public GameEvent OnCameraEdge;

    private float shakeDurationRemaining;
    private Vector3 originalPos;
    private bool isPlayerOutsideCamera;
    private Vector3 playerViewPos;
    bool insideY;
    bool insideX;

    void Start()
    {
        // Taken from this GameObject, so the object needs a Camera component for
        // TrackPlayerPosition to work.
        mainCamera = GetComponent<Camera>();
    }

    void Update()
    {
        TrackPlayerPosition();
    }

    void TrackPlayerPosition()
    {
        if (PlayerController.instance != null)
        {
            // Viewport coordinates run from 0 to 1 across the visible area, so a player at x = 1.2
            // is past the right edge.
            playerViewPos = mainCamera.WorldToViewportPoint(PlayerController.instance.transform.position);

            if (playerViewPos.y < 0 || playerViewPos.y > 1 || playerViewPos.x < 0 || playerViewPos.x > 1)
            {
                // The flag acts as a latch, so the event fires on the frame the player leaves
                // rather than on every frame they stay outside; the else branch clears it once
                // they are back in view.
                if (!isPlayerOutsideCamera)
                {
                    OnCameraEdge.Invoke();
                    isPlayerOutsideCamera = true;
                }
            }
            else
            {
                if(isPlayerOutsideCamera)
                    isPlayerOutsideCamera = false;
            }    
        }
    }

    public void StartShake()
    {
        StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        originalPos = transform.localPosition;

        shakeDurationRemaining = shakeDuration;

        while (shakeDurationRemaining > 0)
        {
            // insideUnitCircle returns a point within radius 1 on x and y, with z zero. With
            // shakeAmount 0.2 the camera moves at most 0.2 units from originalPos and never
            // changes depth.
            transform.localPosition = originalPos + (Vector3)Random.insideUnitCircle * shakeAmount;            
            
            // Counts down by frame time, so a 0.15 s shake at 60 fps lasts about nine frames.
            shakeDurationRemaining -= Time.deltaTime;

            yield return null;
        }
        shakeDurationRemaining = 0f;
        // Putting the camera back at the captured position leaves no offset once the shake ends.
        transform.localPosition = originalPos;
    }

    public void ContinueLevelWithAD()
    {
        // The ad plays only when one is loaded, but ExitAd runs either way.
        if (HZVideoAd.IsAvailable()) { HZVideoAd.Show(); }
        ExitAd();
    }

    public void ContinueLevelWithCoins()
    {
        // Only the collectables field is reduced, by requiredCollectiblesToContinue; coins and
        // stars are passed as zero.
        CurrencyManager.instance.SubtractCurrency(new Currency(PlayerController.instance.requiredCollectiblesToContinue, 0, 0));
        LevelUIManager.instance.coinText.text = PlayerController.instance.collectiblesNum.ToString();
        ExitAd();
    }

    public void DoubleCoinsWithAD()
    {
        if (HZVideoAd.IsAvailable()) { HZVideoAd.Show(); }
        // Adds the level's collectibleCount to collectables whether or not an ad was shown.
        CurrencyManager.instance.AddCurrency(new Currency(ScoringManager.instance.collectibleCount, 0, 0));
        LevelUIManager.instance.coinTextAfterWin.text = PlayerController.instance.collectiblesNum.ToString();
        // Hiding the button stops the same panel from granting the reward again.
        LevelUIManager.instance.adDoubleCoinButton.gameObject.SetActive(false);
    }

    IEnumerator DelayLosing()
    {
        // checkIsLose is cleared half a second after ExitAd set isDead.
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.checkIsLose = false;
    }

    public void ExitAd()
    {    
        PlayerController.instance.isDead = true;
        StartCoroutine(DelayLosing());
        
        LevelUIManager.instance.retryButton.gameObject.SetActive(true);
        LevelUIManager.instance.gameOverPanel.SetActive(false);
    }
}
