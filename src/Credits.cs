/*
 * Loads credits text and scrolls it upward at autoScrollSpeed while auto-scroll is on. When the
 * view reaches its end, scrolling stops, and after HideDelay seconds OnCreditsFinish fires if the
 * view is still at the end. OnDisplay must run first to fill the text and reset the view to the
 * top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Credits : MonoBehaviour
{
    [TooltipAttribute("The text file containing all credits")]
    public TextAsset creditsTextFile;
    [TooltipAttribute("The speed at which credits will automatically scroll")]
    public float autoScrollSpeed = 50;

    [TooltipAttribute("Text UI Object")]
    public Text textUI;
    public ScrollRect CreditsScrollbar;
    public UnityEvent OnCreditsFinish;

    public RectTransform ContentTransform;
    bool _autoScrollActive = true;
    bool _panelHidden;
    public float HideDelay = 2.0f;
    

    public void OnDisplay()
    {
        textUI.text = creditsTextFile.text;

        CreditsScrollbar.StopMovement();
        _panelHidden = false;
        // Resetting the content to anchored y 0 returns it to the start, and clearing _panelHidden
        // lets Update scroll again.
        ContentTransform.anchoredPosition = new Vector2(0, 0);
    }

    void Update()
    {
        if (_panelHidden)
            return;

        if (_autoScrollActive)
        {
            // When the credits have reached the end of the scroll view, turn credits off.
            if (CreditsScrollbar.verticalNormalizedPosition <= 0)
            {
                // The flag is set alongside the coroutine so later frames skip Update until the
                // delay ends, rather than starting more coroutines.
                StartCoroutine(HidePanelDelay());
                _panelHidden = true;                
                return; // Prevent any additional scrolling.
            }
            else
            {
                // Raising the content's y moves the view toward the end. At 50 units per second,
                // 1000 units of overflow take 20 seconds.
                ContentTransform.anchoredPosition = new Vector2(0, ContentTransform.anchoredPosition.y + (Time.deltaTime * autoScrollSpeed));    
            }
        }
    }

    public void changeScrollActive(bool active)
    {
        _autoScrollActive = active;
    }

    IEnumerator HidePanelDelay()
    {
        yield return new WaitForSeconds(HideDelay);
        _panelHidden = false;

        // The position is checked again because the view can move during the wait; the finish
        // event fires only if it is still at the end.
        if(CreditsScrollbar.verticalNormalizedPosition <= 0)
        {
            OnCreditsFinish.Invoke();
        } 
    }
}
