/*
 * Marks the player as wrapped for as long as the player's collider stays inside this trigger.
 */
using UnityEngine;

public class ScreenWrapCollider : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (SingletonSerialized<PlayerController>.instance != null)
            {
                SingletonSerialized<PlayerController>.instance.isWrapped = true;
            }
        }
    }
}
