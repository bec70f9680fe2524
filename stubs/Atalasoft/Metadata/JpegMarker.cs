// Stand-in for Atalasoft DotImage: JpegMarker and JpegMarkerCollection, the segments of a JPEG file's header.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace Atalasoft.Imaging.Metadata
{
    public enum JpegMarkerTypes
    {
        Jfif,
        Exif,
        Iptc,
        Other
    }

    public class JpegMarker
    {
        internal readonly byte Code;

        public JpegMarker(JpegMarkerTypes type, byte[] data)
        {
            Type = type;
            Data = data;
            Code = (byte)(type == JpegMarkerTypes.Exif ? 0xE1 : type == JpegMarkerTypes.Iptc ? 0xED : 0xE0);
        }

        /// <summary>
        /// A segment read from a file; its type follows from the marker and the payload's signature,
        /// so an XMP APP1 is not taken for EXIF.
        /// </summary>
        internal JpegMarker(byte code, byte[] data) : this(Art(code, data), data)
        {
            Code = code;
        }

        public JpegMarkerTypes Type { get; }

        internal byte[] Data { get; }

        internal bool IstApp
        {
            get { return Code >= 0xE0 && Code <= 0xEF || Code == 0xFE; }
        }

        private static JpegMarkerTypes Art(byte code, byte[] data)
        {
            string s = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 14));
            return code == 0xE0 && s.StartsWith("JFIF\0") ? JpegMarkerTypes.Jfif
                : code == 0xE1 && s.StartsWith("Exif\0\0") ? JpegMarkerTypes.Exif
                : code == 0xED && s == "Photoshop 3.0\0" ? JpegMarkerTypes.Iptc : JpegMarkerTypes.Other;
        }

        internal void Schreiben(Stream s)
        {
            if (Data.Length > 65533)
                throw new InvalidOperationException("JPEG-Segment zu groß: " + Data.Length + " Bytes");
            s.Write(new byte[] { 0xFF, Code, (byte)((Data.Length + 2) >> 8), (byte)(Data.Length + 2) }, 0, 4);
            s.Write(Data, 0, Data.Length);
        }

        /// <summary>
        /// Reads the whole file; others may hold it open (the export keeps the source open for reading).
        /// </summary>
        internal static byte[] Datei(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The segments between SOI and SOS; sos is the offset of the SOS marker, from where the
        /// image data runs to the end of the file.
        /// </summary>
        internal static List<JpegMarker> Segmente(byte[] d, out int sos)
        {
            List<JpegMarker> liste = new List<JpegMarker>();
            int p = 2;
            while (true)
            {
                byte code = d[p + 1];
                if (code == 0xDA)
                {
                    sos = p;
                    return liste;
                }
                // 0xFF fill bytes and the markers without a length (TEM, RSTn) carry nothing
                if (code == 0xFF || code == 0x01 || code >= 0xD0 && code <= 0xD7)
                {
                    p += code == 0xFF ? 1 : 2;
                    continue;
                }
                byte[] daten = new byte[(d[p + 2] << 8 | d[p + 3]) - 2];
                Array.Copy(d, p + 4, daten, 0, daten.Length);
                liste.Add(new JpegMarker(code, daten));
                p += daten.Length + 4;
            }
        }
    }

    public class JpegMarkerCollection : Collection<JpegMarker>
    {
        public JpegMarkerCollection()
        {
        }

        /// <summary>
        /// The APPn and comment segments of a JPEG file in file order.
        /// </summary>
        public JpegMarkerCollection(string path)
        {
            int sos;
            foreach (JpegMarker m in JpegMarker.Segmente(JpegMarker.Datei(path), out sos))
                if (m.IstApp)
                    Add(m);
        }
    }
}
