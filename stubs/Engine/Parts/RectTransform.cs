// Stand-in for Unity's RectTransform (UnityEngine): a Transform with a UI rectangle. AddComponent<RectTransform>()
// replaces the object's Transform (done by the core). anchoredPosition is kept as localPosition's x and y, which is
// Unity's meaning when the anchors meet at the parent's pivot.
using System;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { var p = localPosition; return new Vector2(p.x, p.y); }
            set { var p = localPosition; localPosition = new Vector3(value.x, value.y, p.z); }
        }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// The rectangle in local space around the pivot: sizeDelta plus the parent's size times the anchors' spread.
        public Rect rect
        {
            get
            {
                var size = sizeDelta;
                if (parent is RectTransform p)
                {
                    var ps = p.rect.size;
                    size = new Vector2(size.x + ps.x * (anchorMax.x - anchorMin.x), size.y + ps.y * (anchorMax.y - anchorMin.y));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        /// Sets the size along an axis, keeping the anchors (sizeDelta takes what the parent does not give).
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            float parentSize = parent is RectTransform p ? (i == 0 ? p.rect.width : p.rect.height) : 0f;
            var d = sizeDelta;
            if (i == 0) d.x = size - parentSize * (anchorMax.x - anchorMin.x);
            else d.y = size - parentSize * (anchorMax.y - anchorMin.y);
            sizeDelta = d;
        }
    }
}
