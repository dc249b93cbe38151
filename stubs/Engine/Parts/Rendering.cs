// Stand-in for Unity's rendering data (UnityEngine): Rect, Texture/Texture2D with real pixel arrays, Sprite,
// Shader, Material, MaterialPropertyBlock, Renderer, SpriteRenderer, TrailRenderer. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public static Rect zero => new Rect(0, 0, 0, 0);
        public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);
        public float xMin => Math.Min(x, x + width);
        public float xMax => Math.Max(x, x + width);
        public float yMin => Math.Min(y, y + height);
        public float yMax => Math.Max(y, y + height);
        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
        public override bool Equals(object o) => o is Rect r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);
        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    /// A texture whose pixels are a real array, row by row from the bottom left (index = y * width + x).
    /// A new texture is clear (0,0,0,0).
    public class Texture2D : Texture
    {
        Color[] _pixels;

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

        public Color GetPixel(int x, int y) => _pixels[Index(x, width) + Index(y, height) * width];

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return; // Unity ignores pixels outside
            _pixels[x + y * width] = color;
        }

        int Index(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp) return Math.Clamp(i, 0, size - 1);
            if (wrapMode == TextureWrapMode.Repeat) return ((i % size) + size) % size;
            int m = ((i % (2 * size)) + 2 * size) % (2 * size); // mirror
            return m < size ? m : 2 * size - 1 - m;
        }

        /// Uploads to the graphics card in Unity; the pixel array is the texture here.
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// In pixels from the rect's bottom left, as Unity reports it.
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        Sprite() { }

        /// pivot is normalized (0..1) in the rect, as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
                pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y), name = "" };
        }
    }

    public class Shader : Object
    {
        Shader() { }
        /// Every shader name is found here.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
            foreach (var kv in source._textures) _textures[kv.Key] = kv.Value;
        }
        /// Stand-in convenience: a material named `name` with no shader.
        public Material(string name) { this.name = name; }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.TryGetValue(name, out var c) ? c : (name == "_Color" ? Color.white : default);
        public void SetTexture(string name, Texture value) => _textures[name] = value;
        public Texture GetTexture(string name) => _textures.TryGetValue(name, out var t) ? t : null;
        public bool HasProperty(string name) => _colors.ContainsKey(name) || _textures.ContainsKey(name);
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool isEmpty => values.Count == 0;
        public void Clear() => values.Clear();
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? v as Texture : null;
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) && v is Color c ? c : default;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            values.Clear();
            if (other != null) foreach (var kv in other.values) values[kv.Key] = kv.Value;
        }
    }

    public class Renderer : Component
    {
        Material _shared, _instance;
        MaterialPropertyBlock _block; // replaced, never changed in place, so a copy made by Instantiate stays apart

        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get => _shared; set { _shared = value; _instance = null; } }

        /// As in Unity, reading gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (_instance == null && _shared != null) { _instance = new Material(_shared); _instance.name = _shared.name + " (Instance)"; _shared = _instance; }
                return _instance ?? _shared;
            }
            set { _shared = value; _instance = value; }
        }

        /// Copies the block's values (null clears them), as Unity does.
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null || properties.isEmpty) { _block = null; return; }
            _block = new MaterialPropertyBlock();
            _block.CopyFrom(properties);
        }
        public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.CopyFrom(_block);
        public bool HasPropertyBlock() => _block != null;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve(new Keyframe(0f, 1f));
        public float widthMultiplier { get; set; } = 1f;
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public bool emitting { get; set; } = true;
        /// Removes the trail's points; no points are recorded here, nothing is drawn.
        public void Clear() { }
    }
}
