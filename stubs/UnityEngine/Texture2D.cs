// Stand-in for Unity's UnityEngine.Texture2D: a readable grid of Colors, (0, 0) at the bottom left.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        internal Color[] pixels;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        /// <summary>
        /// Coordinates out of range throw or read from another row here, while Unity clamps or
        /// repeats them by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
        public void Apply() { }
    }
}
