using UnityEngine;
using UnityEngine.UI;

//Executes the essential "assign" of the ads functions to the buttons

public class AssignAdsButton : MonoBehaviour
{
    public Button yourButton;

    void Start()
    {
        Button btn = yourButton.GetComponent<Button>();
        // Binds ExitAd on the main camera's CameraController.
        btn.onClick.AddListener(Camera.main.GetComponent<CameraController>().ExitAd);
    }
}
