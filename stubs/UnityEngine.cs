// A plain stand-in for Unity, which is not rebuilt: only what AlphaCapture calls. Its cameras render
// an empty scene, their backgroundColor.
using System;
using BigGustave;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Does nothing in this stub, whereas Unity destroys the object.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class GUI
    {
        public static string clicked;

        public static bool Button(Rect position, string text)
        {
            return text == clicked;
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color operator +(Color left, Color right)
        {
            return new Color(left.r + right.r, left.g + right.g, left.b + right.b, left.a + right.a);
        }

        public static Color operator /(Color color, float divisor)
        {
            return new Color(color.r / divisor, color.g / divisor, color.b / divisor, color.a / divisor);
        }
    }

    public class Camera
    {
        public Color backgroundColor;
        public RenderTexture targetTexture;

        public void Render()
        {
            // Fills the target with backgroundColor only, whereas Unity draws the scene over the
            // cleared background.
            Array.Fill(targetTexture.pixels, backgroundColor);
        }
    }

    public class Texture(int width, int height) : Object
    {
        public int width = width, height = height;
        internal Color[] pixels = new Color[width * height];
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }
    }

    public enum TextureFormat
    {
        RGB24,
        ARGB32
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Format and mipChain are ignored, so alpha is kept even for RGB24, where Unity's GetPixel
        /// returns alpha 1.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                Array.Copy(from.pixels, ((int)source.y + y) * from.width + (int)source.x, pixels, (destY + y) * width + destX, (int)source.width);
        }

        /// <summary>
        /// Empty here; Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color[] GetPixels()
        {
            return [.. pixels];
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        // Unity's rows run bottom up.
        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var color = GetPixel(x, height - 1 - y);
                    builder.SetPixel(new Pixel(ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a), false), x, y);
                }
            return builder.Save();
        }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
        }
    }
}
