// Stand-in for Unity's UnityEngine.ImageConversion: real RGBA PNG files through BigGustave.
using BigGustave;

namespace UnityEngine
{
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(Texture2D tex)
        {
            var png = PngBuilder.Create(tex.width, tex.height, true);
            for (int y = 0; y < tex.height; y++)
                for (int x = 0; x < tex.width; x++)
                {
                    Color c = tex.GetPixel(x, y);
                    png.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, tex.height - 1 - y);
                }
            return png.Save();
        }

        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            Png png;
            try
            {
                // Only PNG data opens here, so JPG data makes this return false, while Unity's
                // LoadImage reads both PNG and JPG.
                png = Png.Open(data);
            }
            catch (System.Exception)
            {
                return false;
            }
            tex.Resize(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++)
                for (int x = 0; x < png.Width; x++)
                {
                    Pixel p = png.GetPixel(x, png.Height - 1 - y);
                    tex.SetPixel(x, y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, png.HasAlphaChannel ? p.A / 255f : 1f));
                }
            return true;
        }

        static byte ToByte(float v)
        {
            return (byte)System.Math.Round(System.Math.Clamp(v, 0f, 1f) * 255f);
        }
    }
}
