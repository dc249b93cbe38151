/*
 * Shows the current world's gem icon on a sprite renderer, taken from LevelManager's world data.
 * It does this when Setup is called and also in the editor while gizmos are drawn.
 */
using UnityEngine;
using DG.Tweening;

public class GemGoal : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public void Setup()
    {
        if (SingletonSerialized<LevelManager>.instance)
        {
            if (spriteRenderer != null)
            {
                int index = SingletonSerialized<LevelManager>.instance.CurrWorldIndex;
                spriteRenderer.sprite = SingletonSerialized<LevelManager>.instance.worldData.worlds[index].gemIcon;
            }
        }
    }

    private void OnDrawGizmos()
    {
        // Gizmo drawing happens outside play mode, so the sprite previews the world's icon in the
        // editor.
        if (!Application.isPlaying)
        {
            Setup();
        }
    }
}
