// Stand-in for Unity's RectTransform (UnityEngine): a Transform with a UI size; AddComponent<RectTransform>() swaps it in (done by the core).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        /// localPosition's x and y: Unity's meaning with the anchors at the parent's pivot (the only case here).
        public Vector2 anchoredPosition
        {
            get { var p = localPosition; return new Vector2(p.x, p.y); }
            set { var p = localPosition; localPosition = new Vector3(value.x, value.y, p.z); }
        }
        /// The rectangle's size, as anchors that meet make it.
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
