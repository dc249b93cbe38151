// Stand-in for Unity's Camera (UnityEngine): Camera.main by the "MainCamera" tag and an orthographic view centred on
// the camera for the world/viewport/screen conversions.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        int m_PixelWidth = -1, m_PixelHeight = -1;
        float m_Aspect = -1f;

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int pixelWidth { get => m_PixelWidth > 0 ? m_PixelWidth : EngineHost.ScreenWidth; set => m_PixelWidth = value; }
        public int pixelHeight { get => m_PixelHeight > 0 ? m_PixelHeight : EngineHost.ScreenHeight; set => m_PixelHeight = value; }
        public float aspect { get => m_Aspect > 0f ? m_Aspect : pixelWidth / (float)pixelHeight; set => m_Aspect = value; }
        public void ResetAspect() => m_Aspect = -1f;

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
        public static Camera[] allCameras
        {
            get
            {
                var l = new System.Collections.Generic.List<Camera>();
                foreach (var c in Runtime.components)
                    if (c is Camera cam && cam.m_Enabled && Runtime.IsFindable(cam.m_GameObject, false)) l.Add(cam);
                return l.ToArray();
            }
        }

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * aspect;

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
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
    }
}
