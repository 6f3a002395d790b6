// Stand-in for the Unity engine's textures, sprites and drawing calls, and UnityEngine.UI's Text:
// only what src/ calls. A texture keeps only its size; nothing draws pixels (no renderer runs here).
namespace UnityEngine
{
    public enum FilterMode
    {
        Point, Bilinear, Trilinear
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public FilterMode filterMode;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        /// <summary>Takes the size from a PNG's header; answers false for other bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data == null || data.Length < 24 || !System.Linq.Enumerable.SequenceEqual(signature, System.Linq.Enumerable.Take(data, 8)))
            {
                return false;
            }
            return Resize(BigEndian(data, 16), BigEndian(data, 20));
        }

        static int BigEndian(byte[] data, int offset)
        {
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            return true;
        }

        /// <summary>
        /// Copies nothing here, unlike Unity, which reads the screen region into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt)
        {
        }

        public static void DrawTexture(Rect screenRect, Texture2D texture)
        {
        }
    }

    public static class GL
    {
        public static void LoadPixelMatrix(float left, float right, float bottom, float top)
        {
        }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
