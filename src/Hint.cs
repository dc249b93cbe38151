/*
 * Keeps a hint sprite hidden behind other sprites by starting it at sorting order -101, then lifts
 * it to order 0 when RevealHint is called.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
    public int value;
    public SpriteRenderer sprite;
    public int sortingOrder = -101;

    private void Start()
    {
        sprite = GetComponent<SpriteRenderer>();

        if(sprite)
            sprite.sortingOrder = -101;
    }

    public void ChangeOrder()
    {
    }

    public void RevealHint()
    {
        sprite.sortingOrder = 0;
    }
}
