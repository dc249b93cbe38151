/*
 * Recolors a sprite by copying its texture's pixels, replacing colors through a ColorSwap, and
 * then showing the result on this renderer. Start falls back to LevelManager's world data and
 * current world index, then calls SwapColor. SwapColor stores the new texture in a
 * MaterialPropertyBlock, and LateUpdate applies that block to the renderer every frame.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class SpriteColorSwapper : SerializedMonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public WorldData worldData;
    
    public ColorSwap colorSwap;

    private int worldIndex;
    private Texture2D texture;
    private MaterialPropertyBlock block;

    public void Start()
    {
        // Unity's bool conversion on an object reference is false for both null and destroyed
        // assets.
        if (!((bool)worldData))
        {
            worldData = SingletonSerialized<LevelManager>.instance.worldData;
        }

        worldIndex = SingletonSerialized<LevelManager>.instance.CurrWorldIndex;

        if (colorSwap != null && worldData != null)
        {
            SwapColor(colorSwap);
        }
    }

    public void SwapColor(ColorSwap colorSwap)
    {
        // GetPixels reads the whole source texture, which must be readable, so for an atlas every
        // sprite in it is recolored.
        texture = spriteRenderer.sprite.texture;

        int width = texture.width;
        int height = texture.height;

        Texture2D texture2D = new Texture2D(width, height);
        texture2D.wrapMode = TextureWrapMode.Repeat;
        texture2D.filterMode = FilterMode.Point;

        Color[] pixels = texture.GetPixels();

        if (colorSwap.setCustomColors)
        {
            for (int x = 0; x < pixels.Length; x++)
            {
                pixels[x] = colorSwap.GetCustomColor(pixels[x]);
            }
        }

        // The world pass runs after the custom pass and sees the pixels it already changed.
        if (colorSwap.setWorldColors)
        {
            for (int x = 0; x < pixels.Length; x++)
            {
                if (colorSwap.CompareWorldColors(pixels[x]))
                {
                    if (colorSwap.GetWorldColors(pixels[x]) == ColorTypes.Main)
                    {
                        // Main, Middle and Contrast pixels take the matching color of the current
                        // world.
                        pixels[x] = worldData.worlds[worldIndex].mainColor;
                    }
                    if (colorSwap.GetWorldColors(pixels[x]) == ColorTypes.Middle)
                    {
                        pixels[x] = worldData.worlds[worldIndex].middleColor;
                    }
                    if (colorSwap.GetWorldColors(pixels[x]) == ColorTypes.Contrast)
                    {
                        pixels[x] = worldData.worlds[worldIndex].contrastColor;
                    }
                }
            }
        }

        texture2D.SetPixels(pixels);
        texture2D.Apply();

        // The property block overrides _MainTex for this renderer only and leaves the shared
        // material unchanged.
        block = new MaterialPropertyBlock();
        block.SetTexture("_MainTex", texture2D);
    }

    private void LateUpdate()
    {
        spriteRenderer.SetPropertyBlock(block);
    }
}
