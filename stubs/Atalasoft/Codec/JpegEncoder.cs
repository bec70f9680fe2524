// Stand-in for Atalasoft DotImage: JpegEncoder, writing JPEG files with new APP segments and IPTC data.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Atalasoft.Imaging.Metadata;

namespace Atalasoft.Imaging.Codec
{
    public class JpegEncoder : ImageEncoder
    {
        /// <summary>
        /// The IPTC records, written as resource 0x0404 of the "Photoshop 3.0" APP13 segment.
        /// </summary>
        public IptcCollection IptcTags { get; set; }

        /// <summary>
        /// The APPn and comment segments of the written file.
        /// </summary>
        public JpegMarkerCollection AppMarkers { get; set; } = new JpegMarkerCollection();

        /// <summary>
        /// Lossless: the source's tables and image data are copied unchanged, only its APPn and
        /// comment segments are replaced by AppMarkers and the IPTC data.
        /// </summary>
        public void CopyJpegWithNewMarkers(string src, string dst)
        {
            Schreiben(JpegMarker.Datei(src), dst);
        }

        internal override void Save(Bitmap bitmap, string path)
        {
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, ImageFormat.Jpeg);
            Schreiben(ms.ToArray(), path);
        }

        private void Schreiben(byte[] jpeg, string dst)
        {
            int sos;
            List<JpegMarker> kopf = JpegMarker.Segmente(jpeg, out sos);
            // JFIF stays first with EXIF right behind it. The IPTC replaces the one in the
            // Photoshop segment of the source (the caller's IptcTags already hold its records).
            List<JpegMarker> app = AppMarkers.OrderBy(m => m.Type == JpegMarkerTypes.Jfif ? 0 : m.Type == JpegMarkerTypes.Exif ? 1 : 2).ToList();
            JpegMarker alt = app.FirstOrDefault(m => m.Type == JpegMarkerTypes.Iptc);
            JpegMarker neu = new JpegMarker(JpegMarkerTypes.Iptc, Photoshop(alt == null ? null : alt.Data));
            if (alt == null)
                app.Add(neu);
            else
                app[app.IndexOf(alt)] = neu;
            using (FileStream fs = new FileStream(dst, FileMode.Create))
            {
                fs.Write(jpeg, 0, 2);
                foreach (JpegMarker m in app.Concat(kopf.Where(m => !m.IstApp)))
                    m.Schreiben(fs);
                fs.Write(jpeg, sos, jpeg.Length - sos);
            }
        }

        /// <summary>
        /// The source's image resources without the old IPTC (0x0404) and its digest (0x0425),
        /// followed by the new IPTC resource.
        /// </summary>
        private byte[] Photoshop(byte[] alt)
        {
            MemoryStream w = new MemoryStream();
            w.Write(Encoding.ASCII.GetBytes("Photoshop 3.0\0"), 0, 14);
            if (alt != null)
                foreach (var r in IptcParser.Ressourcen(alt).Where(r => r.Id != 0x0404 && r.Id != 0x0425))
                    w.Write(alt, r.Start, r.Ende - r.Start);
            byte[] iim = IptcTags.ToIim();
            w.Write(new byte[] { 0x38, 0x42, 0x49, 0x4D, 4, 4, 0, 0, (byte)(iim.Length >> 24), (byte)(iim.Length >> 16), (byte)(iim.Length >> 8), (byte)iim.Length }, 0, 12);
            w.Write(iim, 0, iim.Length);
            if (iim.Length % 2 == 1)
                w.WriteByte(0);
            return w.ToArray();
        }
    }
}
