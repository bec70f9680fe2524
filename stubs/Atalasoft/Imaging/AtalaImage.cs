// Stand-in for Atalasoft DotImage: AtalaImage, PixelFormat and ProgressEventHandler on System.Drawing.
using System;
using System.Drawing;
using System.IO;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging
{
    public delegate void ProgressEventHandler(object sender, EventArgs e);

    public enum PixelFormat
    {
        Pixel24bppBgr,
        Pixel32bppBgra
    }

    /// <summary>
    /// An image held in memory as a GDI+ bitmap.
    /// </summary>
    public class AtalaImage : IDisposable
    {
        internal Bitmap Bitmap;

        internal AtalaImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        /// <summary>
        /// Decodes the file through the registered decoders; the file is not kept open.
        /// </summary>
        public AtalaImage(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Bitmap = RegisteredDecoders.GetDecoder(fs).Read(fs, null).Bitmap;
            }
        }

        /// <summary>
        /// A blank image with every pixel set to fill, alpha included.
        /// </summary>
        public AtalaImage(int width, int height, PixelFormat pixelFormat, Color fill)
        {
            Bitmap = new Bitmap(width, height, pixelFormat == PixelFormat.Pixel32bppBgra
                ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(Bitmap))
            {
                g.Clear(fill);
            }
        }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }

        public static AtalaImage FromBitmap(Bitmap bitmap)
        {
            return new AtalaImage(Kopie(bitmap));
        }

        public Bitmap ToBitmap()
        {
            return Kopie(Bitmap);
        }

        public void Save(string path, ImageEncoder encoder, ProgressEventHandler progress)
        {
            encoder.Save(Bitmap, path);
        }

        public void Dispose()
        {
            if (Bitmap != null)
            {
                Bitmap.Dispose();
                Bitmap = null;
            }
        }

        /// <summary>
        /// A copy with its own pixels in the same pixel format.
        /// </summary>
        internal static Bitmap Kopie(Bitmap bitmap)
        {
            return bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);
        }
    }
}
