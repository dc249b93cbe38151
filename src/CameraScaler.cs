/*
 * On Awake this sets the main camera's orthographic size to manualOrthographicSize. In the editor
 * it draws a cyan wire box of the view and reapplies the size while autoSetSizeCamera is on.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour {
	[Tooltip("Manually set the orthographic size for this level.")]
	public float manualOrthographicSize = 20f;
	public bool autoSetSizeCamera = true;

	void Awake()
	{
		SetCameraSize();
	}
	
	private void SetCameraSize()
	{
		if(Camera.main != null)
		{
			Camera.main.orthographicSize = manualOrthographicSize;
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
	
		if(transform.parent == null && gameObject.name == "GameObject"){
			gameObject.name = "CameraScaler";	//Name the game object.
		}
	
		if(Camera.main != null && !Application.isPlaying){
			float aspectBoost = 1.25f;
	
			// Orthographic size is half the view height, so a size of 20 gives a box 40 tall and
			// 40 × 1.25 = 50 wide.
			float w = (manualOrthographicSize * 2) * aspectBoost;
	
			// Keep the camera scaled to standard world spec.
			if(autoSetSizeCamera){
				SetCameraSize();
			}
	
			Gizmos.DrawWireCube(Camera.main.transform.position, new Vector3(w, manualOrthographicSize * 2, 0f));
		}
	}
}
