// Stand-in for Unity's rendering: cameras on a 1600 x 1200 stand-in screen, textures, GUI drawing,
// line renderers, materials and particle systems. Nothing is drawn: what would be is kept or printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed here, unlike Unity, where these follow the window's size.
        /// </summary>
        public const int width = 1600, height = 1200;

        /// <summary>The rects drawn by GUI.DrawTexture in this frame.</summary>
        public static readonly List<Rect> drawn = new List<Rect>();
    }

    public class Camera : Component
    {
        /// <summary>The viewport, as fractions of the screen.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Does nothing in this stub, since SetPixels already stores the pixels; in Unity it
        /// uploads them to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture2D image)
        {
            Screen.drawn.Add(position);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out Vector2 scale) ? scale : Vector2.one;

        public void SetTextureScale(string name, Vector2 scale)
        {
            scales[name] = scale;
        }
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public void SetPositions(Vector3[] positions)
        {
            this.positions = (Vector3[])positions.Clone();
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("[effect] play " + gameObject.name + " at " + transform.position);
        }
    }
}
