// Stand-in for Sirenix.OdinInspector (an editor add-on): its inspector attributes carry no behaviour; the serialized bases are plain.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { None, Info, Warning, Error }
    public enum TitleAlignments { Left, Centered, Right, Split }
    public enum ButtonSizes { Small = 0, Medium = 22, Large = 31, Gigantic = 62 }

    public class SerializedMonoBehaviour : MonoBehaviour { }
    public class SerializedScriptableObject : ScriptableObject { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleAttribute : Attribute
    {
        public string Title, Subtitle; public TitleAlignments TitleAlignment; public bool HorizontalLine, Bold;
        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true)
        { Title = title; Subtitle = subtitle; TitleAlignment = titleAlignment; HorizontalLine = horizontalLine; Bold = bold; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Message; public InfoMessageType InfoMessageType;
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info) { Message = message; InfoMessageType = infoMessageType; }
    }

    public abstract class PropertyGroupAttribute : Attribute
    {
        public string GroupID;
        protected PropertyGroupAttribute(string groupId) { GroupID = groupId; }
    }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FoldoutGroupAttribute : PropertyGroupAttribute { public FoldoutGroupAttribute(string groupName) : base(groupName) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : PropertyGroupAttribute { public BoxGroupAttribute(string group = "_DefaultBoxGroup") : base(group) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HorizontalGroupAttribute : PropertyGroupAttribute { public HorizontalGroupAttribute(string group = "_DefaultHorizontalGroup") : base(group) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TabGroupAttribute : PropertyGroupAttribute { public string TabName; public TabGroupAttribute(string tab) : base("_DefaultTabGroup") { TabName = tab; } }

    public class DisplayAsStringAttribute : Attribute { }
    public class ShowInInspectorAttribute : Attribute { }
    public class HideLabelAttribute : Attribute { }
    public class ColorPaletteAttribute : Attribute { }

    public class LabelWidthAttribute : Attribute { public float Width; public LabelWidthAttribute(float width) { Width = width; } }
    public class LabelTextAttribute : Attribute { public string Text; public LabelTextAttribute(string text) { Text = text; } }
    public class MinValueAttribute : Attribute { public double MinValue; public MinValueAttribute(double minValue) { MinValue = minValue; } }
    public class MaxValueAttribute : Attribute { public double MaxValue; public MaxValueAttribute(double maxValue) { MaxValue = maxValue; } }
    public class PropertyOrderAttribute : Attribute { public float Order; public PropertyOrderAttribute(float order) { Order = order; } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string Condition; public bool Animate;
        public ShowIfAttribute(string condition, bool animate = true) { Condition = condition; Animate = animate; }
    }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class EnableIfAttribute : Attribute { public string Condition; public EnableIfAttribute(string condition) { Condition = condition; } }

    public class SuffixLabelAttribute : Attribute
    {
        public string Label; public bool Overlay;
        public SuffixLabelAttribute(string label, bool overlay = false) { Label = label; Overlay = overlay; }
    }

    public class ListDrawerSettingsAttribute : Attribute { public int NumberOfItemsPerPage; public bool ShowIndexLabels; }

    public class InlineEditorAttribute : Attribute { public bool Expanded, DrawGUI = true, DrawPreview; public float PreviewHeight; }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonSizes ButtonHeight;
        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { ButtonHeight = size; }
    }
}
