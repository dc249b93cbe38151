// Stand-in for Unity's TextAsset and Gizmos (UnityEngine). Gizmos draw nothing; their colour is kept.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        /// As Unity's TextAsset(string): an asset holding this text.
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; private set; }
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
        public override string ToString() => text;
    }

    public static class Gizmos
    {
        static Gizmos() { EngineHost.AfterReset += () => color = Color.white; }
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
