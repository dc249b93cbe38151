/*
 * Once more than one AudioListener exists, removes this object's listener and then this component.
 */
using UnityEngine;

public class AudioListenerKiller : MonoBehaviour
{
    private void Update()
    {
        if(FindObjectsOfType<AudioListener>().Length > 1)
        {
            Destroy(GetComponent<AudioListener>());
            Destroy(this);
        }
    }
}
