// Stand-in for Unity's rendering data (UnityEngine): Rect, Texture2D with real pixels, Sprite, Material, renderers. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextureWrapMode { Repeat = 0 }
    public enum FilterMode { Point = 0 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; }
    }

    /// Pixels row by row from the bottom left (index = y * width + x); a new texture is clear (0,0,0,0).
    public class Texture2D : Texture
    {
        readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture2D needs a positive width and height");
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])_pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length != _pixels.Length)
                throw new ArgumentException($"SetPixels called with invalid number of pixels in the array ({colors.Length}, texture has {_pixels.Length})");
            Array.Copy(colors, _pixels, colors.Length);
        }

        /// Uploads to the graphics card in Unity; the pixel array is the texture here.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite { texture = texture, name = "" };
        }
    }

    public class Material : Object
    {
        /// Stand-in convenience: a material named `name` with no shader.
        public Material(string name) { this.name = name; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? v as Texture : null;
    }

    public class Renderer : Component
    {
        MaterialPropertyBlock _block; // a copy, so later changes to the caller's block do not reach it

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; }

        /// Copies the block's values (null clears them), as Unity does.
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = properties == null ? null : new MaterialPropertyBlock();
            if (properties != null) foreach (var kv in properties.values) _block.values[kv.Key] = kv.Value;
        }

        /// Copies the renderer's values into dest (emptied first).
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.values.Clear();
            if (_block != null) foreach (var kv in _block.values) dest.values[kv.Key] = kv.Value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve(new Keyframe(0f, 1f));
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
    }
}
