/*
 * Delays a button's clicks: at wake it sets the button's existing click event aside and installs a
 * fresh one whose only listener waits Delay seconds in a coroutine, then invokes the saved
 * listeners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ApplyButtonDelay : MonoBehaviour
{
    public Button TargetButton;
    public float Delay = 0.2f;

    UnityEngine.Events.UnityEvent _originalEvent;

    void Awake()
    {
        _originalEvent = TargetButton.onClick;
        // A new event object is needed so that the saved listeners are not also fired at once by
        // the button itself.
        TargetButton.onClick = new Button.ButtonClickedEvent();
        TargetButton.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        StartCoroutine(WaitThenClick());
    }

    IEnumerator WaitThenClick()
    {
        yield return new WaitForSeconds(Delay);
        _originalEvent.Invoke();
    }

}
