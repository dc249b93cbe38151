// Stand-in for Sirenix.OdinInspector (an editor add-on): its inspector attributes carry no behaviour; the serialized bases are plain.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { Info }
    public enum TitleAlignments { Left }
    public enum ButtonSizes { Small = 0 }

    /// <summary>
    /// This is a plain MonoBehaviour, unlike Odin's, which also serializes fields Unity cannot,
    /// such as dictionaries.
    /// </summary>
    public class SerializedMonoBehaviour : MonoBehaviour { }
    public class SerializedScriptableObject : ScriptableObject { }

    public class TitleAttribute : Attribute
    {
        /// <summary>
        /// The attributes here keep none of their arguments, whereas Odin's keep them to change how
        /// the inspector draws the field.
        /// </summary>
        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true) { }
    }
    public class InfoBoxAttribute : Attribute { public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info) { } }
    public class FoldoutGroupAttribute : Attribute { public FoldoutGroupAttribute(string groupName) { } }
    public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string group) { } }
    public class HorizontalGroupAttribute : Attribute { public HorizontalGroupAttribute(string group = "_DefaultHorizontalGroup") { } }
    public class TabGroupAttribute : Attribute { public TabGroupAttribute(string tab) { } }
    public class DisplayAsStringAttribute : Attribute { }
    public class ShowInInspectorAttribute : Attribute { }
    public class HideLabelAttribute : Attribute { }
    public class ColorPaletteAttribute : Attribute { }
    public class LabelWidthAttribute : Attribute { public LabelWidthAttribute(float width) { } }
    public class LabelTextAttribute : Attribute { public LabelTextAttribute(string text) { } }
    public class MinValueAttribute : Attribute { public MinValueAttribute(double minValue) { } }
    public class MaxValueAttribute : Attribute { public MaxValueAttribute(double maxValue) { } }
    public class PropertyOrderAttribute : Attribute { public PropertyOrderAttribute(float order) { } }
    public class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition, bool animate = true) { } }
    public class EnableIfAttribute : Attribute { public EnableIfAttribute(string condition) { } }
    public class SuffixLabelAttribute : Attribute { public bool Overlay; public SuffixLabelAttribute(string label, bool overlay = false) { Overlay = overlay; } }
    public class ListDrawerSettingsAttribute : Attribute { public int NumberOfItemsPerPage; public bool ShowIndexLabels; }
    public class InlineEditorAttribute : Attribute { public bool Expanded, DrawGUI = true, DrawPreview; public float PreviewHeight; }
    public class ButtonAttribute : Attribute { public ButtonAttribute(ButtonSizes size) { } }
}
