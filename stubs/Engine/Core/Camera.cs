// Stand-in for Unity's Camera (UnityEngine): Camera.main by the "MainCamera" tag and an orthographic view centred on
// the camera (1080 x 1920 pixels) for the world/viewport/screen conversions.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const int PixelWidth = 1080, PixelHeight = 1920;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        /// The first enabled Camera on an active object tagged "MainCamera", looked up on each call.
        public static Camera main
        {
            get
            {
                foreach (var c in Runtime.components)
                    if (c is Camera cam && cam.m_Enabled && cam.m_GameObject.m_Tag == "MainCamera" && Runtime.IsFindable(cam.m_GameObject, false)) return cam;
                return null;
            }
        }

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * (PixelWidth / (float)PixelHeight);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var t = transform;
            var l = Quaternion.Inverse(t.rotation) * (position - t.position);
            return new Vector3(l.x / (2f * HalfWidth) + 0.5f, l.y / (2f * HalfHeight) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var t = transform;
            var l = new Vector3((position.x - 0.5f) * 2f * HalfWidth, (position.y - 0.5f) * 2f * HalfHeight, position.z);
            return t.position + t.rotation * l;
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / PixelWidth, p.y / PixelHeight, p.z));
    }
}
