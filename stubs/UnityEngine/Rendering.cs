// Stand-in for the game engine's rendering types: blank textures, sprites, fonts, materials, renderers, cameras, particles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Blank image: only its size is kept (a placeholder is 64 x 64).</summary>
    public class Texture : Object
    {
        public int width { get; protected set; } = 64;
        public int height { get; protected set; } = 64;
        protected Texture() { }
    }
    public class Texture2D : Texture { Texture2D() { } }
    public class RenderTexture : Texture
    {
        RenderTexture() { }
        /// <summary>A target to render into (depth: bits of its depth buffer); nothing is drawn headless.</summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; } = (Texture2D)Placeholders.Blank(typeof(Texture2D), "texture");
        public float pixelsPerUnit => 100f;
    }
    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        internal Material() { }
        public int renderQueue { get; set; } = 2000;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
    }

    public static class Graphics
    {
        /// <summary>Nothing is drawn in a headless run: there are no pixels to copy.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Renderer : Component
    {
        Material material_;
        /// <summary>This renderer's own material (made on first use, as the engine does).</summary>
        public Material material { get => material_ ?? (material_ = new Material { name = name }); set => material_ = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; } = new Sprite { name = "Sprite" };
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera (no scene file tags one MainCamera here).</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
        public float orthographicSize { get; set; } = 5f;
        /// <summary>Where the camera draws: a render texture, or the screen when null.</summary>
        public RenderTexture targetTexture { get; set; }
        /// <summary>Viewport rectangle, in fractions of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * rect.width * Screen.width / (rect.height * Screen.height);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3((rect.x + rect.width * (0.5f + d.x / (2 * HalfWidth))) * Screen.width,
                               (rect.y + rect.height * (0.5f + d.y / (2 * HalfHeight))) * Screen.height, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float vx = (s.x / Screen.width - rect.x) / rect.width - 0.5f, vy = (s.y / Screen.height - rect.y) / rect.height - 0.5f;
            return transform.position + new Vector3(vx * 2 * HalfWidth, vy * 2 * HalfHeight, s.z);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Nothing is emitted in a headless run, so there is nothing to stop.</summary>
        public void Stop() { }
    }

    public class BoxCollider : Component { public Vector3 size { get; set; } = Vector3.one; }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public static class ColorUtility
    {
        /// <summary>Reads "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name (red, cyan, ...).</summary>
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(html)) return false;
            if (html[0] != '#')
            {
                var p = typeof(Color).GetProperty(html.ToLowerInvariant());
                if (p == null || p.PropertyType != typeof(Color)) return false;
                color = (Color)p.GetValue(null);
                return true;
            }
            var hex = html.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        /// <summary>GAME_DATA_PATH from the environment, else .persistent under the working directory (ignored by git).</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = System.Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), ".persistent");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
