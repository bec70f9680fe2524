// Stand-in for Atalasoft DotImage: ImageResults and DropShadowCommand, computed on GDI+ bitmaps.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Atalasoft.Imaging.ImageProcessing
{
    public class ImageResults
    {
        internal ImageResults(AtalaImage image)
        {
            Image = image;
        }

        public AtalaImage Image { get; }
    }
}

namespace Atalasoft.Imaging.ImageProcessing.Effects
{
    /// <summary>
    /// Puts the image over a soft shadow made from its own alpha mask.
    /// </summary>
    public class DropShadowCommand
    {
        private readonly Point _versatz;
        private readonly Color _schattenfarbe;
        private readonly int _weichheit;

        public DropShadowCommand(Point offset, Color shadowColor, int softness, bool vignette)
        {
            _versatz = offset;
            _schattenfarbe = shadowColor;
            _weichheit = softness;
        }

        /// <summary>
        /// A new 32-bit image of the same size; the source is left unchanged.
        /// </summary>
        public ImageResults Apply(AtalaImage image)
        {
            int w = image.Width, h = image.Height;
            Rectangle rechteck = new Rectangle(0, 0, w, h);
            Bitmap ergebnis = image.Bitmap.Clone(rechteck, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            BitmapData daten = ergebnis.LockBits(rechteck, ImageLockMode.ReadWrite, ergebnis.PixelFormat);
            int[] pixel = new int[w * h];
            Marshal.Copy(daten.Scan0, pixel, 0, pixel.Length);
            // The alpha mask, shifted by the offset, then box-blurred across and down.
            double[] maske = new double[w * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int qx = x - _versatz.X, qy = y - _versatz.Y;
                    maske[y * w + x] = qx >= 0 && qy >= 0 && qx < w && qy < h ? (pixel[qy * w + qx] >> 24 & 0xFF) / 255.0 : 0;
                }
            }
            maske = Verwischen(Verwischen(maske, w, 1, w), w, w, h);
            for (int i = 0; i < pixel.Length; i++)
            {
                pixel[i] = Color.FromArgb((int)Math.Round(_schattenfarbe.A * maske[i]), _schattenfarbe).ToArgb();
            }
            Marshal.Copy(pixel, 0, daten.Scan0, pixel.Length);
            ergebnis.UnlockBits(daten);
            using (Graphics g = Graphics.FromImage(ergebnis))
            {
                g.DrawImage(image.Bitmap, rechteck);
            }
            return new ImageResults(new AtalaImage(ergebnis));
        }

        /// <summary>
        /// Box blur with radius softness along one direction (schritt 1: rows, schritt w: columns).
        /// </summary>
        private double[] Verwischen(double[] werte, int w, int schritt, int laenge)
        {
            double[] ergebnis = new double[werte.Length];
            int anzahl = werte.Length / laenge;
            int abstand = schritt == 1 ? w : 1;
            for (int linie = 0; linie < anzahl; linie++)
            {
                for (int i = 0; i < laenge; i++)
                {
                    double summe = 0;
                    for (int k = -_weichheit; k <= _weichheit; k++)
                    {
                        int j = i + k;
                        summe += j >= 0 && j < laenge ? werte[linie * abstand + j * schritt] : 0;
                    }
                    ergebnis[linie * abstand + i * schritt] = summe / (2 * _weichheit + 1);
                }
            }
            return ergebnis;
        }
    }
}
