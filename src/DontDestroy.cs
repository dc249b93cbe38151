using UnityEngine;

/// <summary>
/// Keeps this root object, and the managers under it, alive across scene loads.
/// </summary>
public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
