/*
 * Follows the player every frame and, when its trigger touches a small collectible, eats it
 * through PlayerController and raises the eat event.
 */
using UnityEngine;

public class MagnetPowerUp : SingletonSerialized<MagnetPowerUp>
{
    // Update is called once per frame
    void Update()
    {
        transform.position = PlayerController.instance.gameObject.transform.position;
    }

    private void OnTriggerEnter2D(Collider2D magColl2D)
    {
        if (magColl2D.gameObject.CompareTag("Small Collectible"))
        {
            PlayerController.instance.OnEatCollectable(magColl2D);
            PlayerEvents.instance.EatCollectable.Invoke();
        }
    }
}
