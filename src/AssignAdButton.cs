using UnityEngine;
using UnityEngine.UI;

//Assigns any continue buttons on scene to the same function, so that when new ad buttons are created there's a singular class that just needs updating.
//Note: the function connected is allocated in the Camera Script. If new functions are added (for example, double coins) don't assign them here, assign them in their respective script.
public class AssignAdButton : MonoBehaviour
{
    public Button yourButton;

    void Start()
    {
        Button btn = yourButton.GetComponent<Button>();
        // The listener is bound to the CameraController on Camera.main as it is at Start.
        btn.onClick.AddListener(Camera.main.GetComponent<CameraController>().ContinueLevelWithCoins);
    }
}
