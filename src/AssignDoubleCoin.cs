/*
 * At wake, adds the main camera controller's DoubleCoinsWithAD to the click listeners of this
 * object's Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssignDoubleCoin : MonoBehaviour
{
    public Button yourButton;

    void Awake()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(Camera.main.GetComponent<CameraController>().DoubleCoinsWithAD);
    }
}
