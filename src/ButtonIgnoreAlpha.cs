/*
 * At start, sets the Image's alpha hit-test threshold so that taps on pixels with alpha below
 * alphaThreshold pass through to what lies behind.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIgnoreAlpha : MonoBehaviour
{
    [Tooltip("If the alpha is below this value the click will hit whatever is behind it instead")]
    public float alphaThreshold = 0.1f;
    void Start()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = alphaThreshold;
    }
}
