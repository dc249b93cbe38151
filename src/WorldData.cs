/*
 * Assets describing each world's sprites and three palette colors. Alongside the list are a fixed
 * number of levels per world and an editable star count tied to world unlocking. The Odin
 * attributes lay the sprites out side by side with previews and offer palette pickers for the
 * colors.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class WorldClass // World Data
{
    [LabelWidth(100)]
    [HorizontalGroup("Sprites")]
    [InlineEditor(Expanded = true, DrawGUI = false, DrawPreview = true, PreviewHeight = 100)]
    public Sprite background;
    [LabelWidth(100)] 
    [HorizontalGroup("Sprites")]
    [InlineEditor(Expanded = true, DrawGUI = false, DrawPreview = true, PreviewHeight = 100)]
    public Sprite levelBackground;
    [LabelWidth(70)] 
    [HorizontalGroup("Sprites")]
    [InlineEditor(Expanded = true, DrawGUI = false, DrawPreview = true, PreviewHeight = 100)]
    public Sprite gemIcon;
    [LabelWidth(70)] 
    [HorizontalGroup("Sprites")]
    [InlineEditor(Expanded = true, DrawGUI = false, DrawPreview = true, PreviewHeight = 100)]
    public Sprite innerPicture;

    [LabelWidth(100)]
    [ColorPalette]
    public Color mainColor;
    [LabelWidth(100)]
    [ColorPalette]
    public Color middleColor;
    [LabelWidth(100)]
    [ColorPalette]
    public Color contrastColor;
}

[CreateAssetMenu(fileName = "WoldData", menuName = "Data/World Data", order = 1)]
public class WorldData : Sirenix.OdinInspector.SerializedScriptableObject 
{
    /// <summary>
    /// Because this is a const, it is not stored in the asset; all assets share the value 8.
    /// </summary>
    public const int levelsPerWorld = 8;

    public List<WorldClass> worlds;
    [Tooltip("The number of stars to unlock one world.")]
    public int starGoalMultiplicationNum = 18;
}
