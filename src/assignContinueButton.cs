using UnityEngine;
using UnityEngine.UI;

//Assigns any continue buttons on scene to the same function, so that when new ad buttons are created there's a singular class that just needs updating.
//Note: the function connected is allocated in the Camera Script. If new functions are added (for example, double coins) don't assign them here, assign them in their respective script.
public class assignContinueButton : MonoBehaviour
{
    public Button yourButton;

    void Awake()
    {
        Button btn = yourButton.GetComponent<Button>();
        // Bound in Awake, so Camera.main must already exist then.
        btn.onClick.AddListener(Camera.main.GetComponent<CameraController>().ContinueLevelWithAD);
    }
}
