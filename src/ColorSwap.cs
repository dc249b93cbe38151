/*
 * A ScriptableObject asset holding two color lookup tables. World entries map a color to a
 * ColorTypes value, and custom entries map a color to a replacement color. Each lookup walks its
 * list in order and returns the first entry that matches on all four channels within
 * Mathf.Approximately's tolerance. A miss falls back to ColorTypes.Main or to the input color.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class WorldColorSwap //World Structure Color of Background 
{
    [Sirenix.OdinInspector.HorizontalGroup("Color")]
    [Sirenix.OdinInspector.LabelWidth(100)]
    public ColorTypes colorType;
    [Sirenix.OdinInspector.HorizontalGroup("Color")]
    [Sirenix.OdinInspector.LabelWidth(100)]
    public Color colorToSwap;
}

[System.Serializable]
public class CustomColorSwap
{
    [Sirenix.OdinInspector.HorizontalGroup("Color")]
    [Sirenix.OdinInspector.LabelWidth(100)]
    public Color colorToSwap;
    [Sirenix.OdinInspector.HorizontalGroup("Color")]
    [Sirenix.OdinInspector.LabelWidth(100)]
    public Color swapTo;
}

[CreateAssetMenu(fileName = "ColorSwap", menuName = "Data/Color Swap", order = 1)]
public class ColorSwap : SerializedScriptableObject
{
    /// <summary>
    /// This flag only shows or hides the list in the inspector through ShowIf. The lookups read the
    /// lists regardless of it, so a null list throws on Count.
    /// </summary>
    public bool setWorldColors;
    [Sirenix.OdinInspector.InfoBox("Set up which the type of the color to change to let the other scripts handle the color swapping based on colors in Worlds Data.")]
    [Sirenix.OdinInspector.ShowIf("setWorldColors")]
    public List<WorldColorSwap> worldColorsToSwap;

    public bool setCustomColors;
    [Sirenix.OdinInspector.InfoBox("Manually assign which color to swap.")]
    [Sirenix.OdinInspector.ShowIf("setCustomColors")]
    public List<CustomColorSwap> customColorsToSwap;

    public bool CompareWorldColors(Color color)
    {
        for(int i = 0; i < worldColorsToSwap.Count; i++)
        {
            var src = worldColorsToSwap[i].colorToSwap;
            // Alpha must match as well, so an opaque and a half-transparent copy of the same RGB
            // are different colors.
            if(Mathf.Approximately(color.r, src.r) && Mathf.Approximately(color.g, src.g) && Mathf.Approximately(color.b, src.b) && Mathf.Approximately(color.a, src.a) )
            {
                return true;
            }
        }
        return false;
    }

    public ColorTypes GetWorldColors(Color color)
    {
        // A matched entry of type Main gives the same result as a miss; CompareWorldColors is the
        // way to tell the two cases apart.
        ColorTypes type = ColorTypes.Main; // Return Main type if color isn't contained.

        for(int i = 0; i < worldColorsToSwap.Count; i++)
        {
            var src = worldColorsToSwap[i].colorToSwap;
            if(Mathf.Approximately(color.r, src.r) && Mathf.Approximately(color.g, src.g) && Mathf.Approximately(color.b, src.b) && Mathf.Approximately(color.a, src.a) )
            {
                return worldColorsToSwap[i].colorType;
            }
        }
        return type;
    }

    public Color GetCustomColor(Color color)
    {
        for(int i = 0; i < customColorsToSwap.Count; i++)
        {
            var src = customColorsToSwap[i].colorToSwap;
            if(Mathf.Approximately(color.r, src.r) && Mathf.Approximately(color.g, src.g) && Mathf.Approximately(color.b, src.b) && Mathf.Approximately(color.a, src.a) )
            {
                return customColorsToSwap[i].swapTo;
            }
        }
        // Unmatched colors come back unchanged, so any color can be passed through safely.
        return color;
    }
}
