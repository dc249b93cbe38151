// Replacement for the 2D destruction add-on's Explodable and ExplosionForce (global namespace): fragments really made and deleted; bodies within a radius pushed away.
using System.Collections.Generic;
using UnityEngine;

public class Explodable : MonoBehaviour
{
    public bool allowRuntimeFragmentation = false;
    public List<GameObject> fragments = new List<GameObject>();

    /// Four quarter-size pieces over the sprite's unit square: unparented, with its sprite and colour, a Rigidbody2D and a CircleCollider2D.
    public void GenerateFragments()
    {
        DeleteFragments();
        SpriteRenderer source = GetComponent<SpriteRenderer>();
        Vector3 scale = transform.lossyScale;
        for (int i = 0; i < 4; i++)
        {
            Vector3 local = new Vector3(i % 2 == 0 ? -0.25f : 0.25f, i < 2 ? -0.25f : 0.25f, 0f);
            GameObject piece = new GameObject(gameObject.name + " fragment " + i);
            piece.transform.position = transform.TransformPoint(local);
            piece.transform.rotation = transform.rotation;
            piece.transform.localScale = scale * 0.5f;
            SpriteRenderer sr = piece.AddComponent<SpriteRenderer>();
            if (source != null) { sr.sprite = source.sprite; sr.color = source.color; }
            piece.AddComponent<Rigidbody2D>();
            piece.AddComponent<CircleCollider2D>().radius = 0.25f;
            fragments.Add(piece);
        }
    }

    public void DeleteFragments()
    {
        foreach (GameObject fragment in fragments)
            if (fragment != null) Destroy(fragment);
        fragments.Clear();
    }
}

public class ExplosionForce : MonoBehaviour
{
    public float force = 50f;
    public float radius = 5f;
    public float upliftModifier = 5f;

    /// Each Rigidbody2D within radius is pushed away from the point (plus some lift), falling off linearly with distance.
    public void DoExplosion(Vector3 position)
    {
        foreach (Rigidbody2D body in FindObjectsOfType<Rigidbody2D>())
        {
            Vector2 away = (Vector2)body.transform.position - (Vector2)position;
            float distance = away.magnitude;
            if (distance > radius) continue;
            float falloff = 1f - distance / radius;
            Vector2 push = (distance > 1e-5f ? away / distance : Vector2.up) * (force * falloff);
            push.y += upliftModifier * falloff;
            body.AddForce(push);
        }
    }
}
