/*
 * Highlights chosen polygon edges as a hint. Each EdgeHighlight names a polygon and one of its
 * corner indices. Start caches the sprite on the first child of that corner, and the two inspector
 * buttons, usable only in play mode, either show those sprites with a gold tint and a grow-in
 * tween or hide them. During gizmo drawing, a root object still named GameObject is renamed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class HintPowerUp : MonoBehaviour
{
    public List<EdgeHighlight> edges;
    public Color goldGlowColor;

    SpriteRenderer[] edgeSprites;

    private void Start()
    {
        StoreSprites();
    }

    //Retrieve the sprite of the specific edge.
    public SpriteRenderer GetEdge(PolygonController polygon, int cornerIndex)
    {
        var spriteRenderer = new SpriteRenderer();
        // The edge sprite must be the first child of the corner object; a corner without children
        // makes GetChild throw.
        spriteRenderer = polygon.corners[cornerIndex].transform.GetChild(0).GetComponent<SpriteRenderer>();
        return spriteRenderer;
    }

    //Store the sprites of the highlighted edges
    private void StoreSprites()
    {
        // Sprites are cached once in Start, so edges added to the list afterwards are not toggled.
        edgeSprites = new SpriteRenderer[edges.Count];
        for (int i = 0; i < edges.Count; i++)
        {
            edgeSprites[i] = GetEdge(edges[i].polygon, edges[i].cornerIndex);
        }
    }

    private void ToggleEdges(bool toggle)
    {
        for (int i = 0; i < edgeSprites.Length; i++)
        {
            if (toggle)
            {
                edgeSprites[i].color = goldGlowColor;
                edgeSprites[i].gameObject.SetActive(toggle);
                // From() runs the tween from scale 0 up to the sprite's current scale over 2
                // seconds.
                edgeSprites[i].transform.DOScale(0, 2).From();
            }
            else
                edgeSprites[i].gameObject.SetActive(toggle);
        }
    }

    private void OnDrawGizmos()
    {
        if (transform.parent == null)
        {
            if (gameObject.name == "GameObject")
                gameObject.name = "Hint Power Up";
        }
    }

    [HorizontalGroup]
    [Button(ButtonSizes.Small), PropertyOrder(-1)]
    [EnableIf("isPlaying")]
    public void DisableHighlightedEdge()
    {
        ToggleEdges(false);
    }

    [HorizontalGroup]
    [Button(ButtonSizes.Small), PropertyOrder(-1)]
    [EnableIf("isPlaying")]
    public void EnableEnableHighlightedEdge()
    {
        ToggleEdges(true);
    }

    /// <summary>
    /// The EnableIf attributes call this by name, which keeps the buttons disabled outside play
    /// mode, before Start has filled edgeSprites.
    /// </summary>
    private bool isPlaying()
    {
        return Application.isPlaying;
    }
}

[System.Serializable]
public class EdgeHighlight
{
    public PolygonController polygon;
    public int cornerIndex;
}
