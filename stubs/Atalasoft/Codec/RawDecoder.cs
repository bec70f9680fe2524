// Stand-in for Atalasoft DotImage: RawDecoder. Camera RAW files are shown through their largest
// embedded JPEG preview (CR2, NEF, ARW, DNG, PEF, RW2 and other TIFF-based RAWs, and RAF); there is
// no demosaicing. Plain TIFF files are left to the TIFF decoder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace Atalasoft.Imaging.Codec
{
    public class RawDecoder : ImageDecoder
    {
        // TIFF compressions of plain image files; other values in IFD0 (e.g. 65535 in PEF) mean raw data.
        private static readonly uint[] _tiffKompressionen = { 1, 2, 3, 4, 5, 6, 7, 8, 32773, 32946 };

        public override bool IsValidFormat(Stream stream)
        {
            long basis = stream.Position;
            try
            {
                string kopf = Encoding.ASCII.GetString(Kopf(stream, 16));
                if (kopf.StartsWith("FUJIFILMCCD-RAW") || kopf.StartsWith("IIU\0") || (kopf.StartsWith("II*\0") && kopf.Substring(8, 2) == "CR"))
                {
                    return true;
                }
                if (!kopf.StartsWith("II*\0") && !kopf.StartsWith("MM\0*"))
                {
                    return false;
                }
                // NEF, ARW, DNG, PEF ...: IFD0 carries DNGVersion or SubIFDs, is a reduced image, or
                // holds raw data in a camera-specific compression.
                Tiff tiff = new Tiff(stream, basis, kopf[0] == 'I');
                Dictionary<int, uint[]> ifd0 = tiff.Ifd(tiff.Zahl(4, 4), out uint naechstes);
                uint[] wert;
                return ifd0.ContainsKey(50706) || ifd0.ContainsKey(330)
                    || (ifd0.TryGetValue(254, out wert) && wert[0] == 1)
                    || (ifd0.TryGetValue(259, out wert) && !_tiffKompressionen.Contains(wert[0]));
            }
            finally
            {
                stream.Position = basis;
            }
        }

        public override AtalaImage Read(Stream stream, ProgressEventHandler progress)
        {
            long basis = stream.Position;
            string kopf = Encoding.ASCII.GetString(Kopf(stream, 16));
            Tiff tiff = new Tiff(stream, basis, kopf[0] == 'I');
            // RAF names its JPEG at fixed big-endian offsets 84 (start) and 88 (length).
            List<long[]> vorschauen = kopf.StartsWith("FUJIFILM")
                ? new List<long[]> { new long[] { tiff.Zahl(84, 4), tiff.Zahl(88, 4) } }
                : Vorschauen(tiff);
            foreach (long[] v in vorschauen.Where(v => v[1] > 2 && v[1] < int.MaxValue).OrderByDescending(v => v[1]))
            {
                byte[] jpeg = tiff.Lesen(v[0], (int)v[1]);
                if (jpeg[0] == 0xFF && jpeg[1] == 0xD8)
                {
                    try
                    {
                        using (Bitmap bitmap = new Bitmap(new MemoryStream(jpeg)))
                        {
                            return new AtalaImage(AtalaImage.Kopie(bitmap));
                        }
                    }
                    catch (Exception)
                    {
                        // not decodable by GDI+, e.g. the lossless JPEG raw data of a CR2
                    }
                }
            }
            throw new NotSupportedException("No embedded JPEG preview in the RAW file");
        }

        /// <summary>
        /// Start and length of each JPEG candidate in the IFD chain, its SubIFDs and the Exif IFD.
        /// </summary>
        private static List<long[]> Vorschauen(Tiff tiff)
        {
            List<long[]> liste = new List<long[]>();
            Queue<uint> offen = new Queue<uint>();
            HashSet<uint> besucht = new HashSet<uint>();
            offen.Enqueue(tiff.Zahl(4, 4));
            while (offen.Count > 0 && besucht.Count < 32)
            {
                uint pos = offen.Dequeue();
                if (pos == 0 || !besucht.Add(pos))
                {
                    continue;
                }
                Dictionary<int, uint[]> tags = tiff.Ifd(pos, out uint naechstes);
                offen.Enqueue(naechstes);
                uint[] a, b;
                foreach (int sub in new[] { 330, 34665 })
                {
                    if (tags.TryGetValue(sub, out a))
                    {
                        Array.ForEach(a, offen.Enqueue);
                    }
                }
                if (tags.TryGetValue(513, out a) && tags.TryGetValue(514, out b))
                {
                    liste.Add(new long[] { a[0], b[0] });
                }
                if (tags.TryGetValue(273, out a) && tags.TryGetValue(279, out b) && a.Length == 1)
                {
                    liste.Add(new long[] { a[0], b[0] });
                }
                if (tags.TryGetValue(46, out a))
                {
                    // JpgFromRaw of RW2, stored as undefined bytes
                    liste.Add(new long[] { a[0], a[1] });
                }
            }
            return liste;
        }

        /// <summary>
        /// Reads a TIFF structure; positions are relative to the start of the file.
        /// </summary>
        private class Tiff
        {
            private readonly Stream _stream;
            private readonly long _basis;
            private readonly bool _littleEndian;

            internal Tiff(Stream stream, long basis, bool littleEndian)
            {
                _stream = stream;
                _basis = basis;
                _littleEndian = littleEndian;
            }

            internal byte[] Lesen(long pos, int anzahl)
            {
                _stream.Position = _basis + pos;
                byte[] daten = new byte[anzahl];
                int gelesen = 0, n;
                while (gelesen < anzahl && (n = _stream.Read(daten, gelesen, anzahl - gelesen)) > 0)
                {
                    gelesen += n;
                }
                return daten;
            }

            internal uint Zahl(long pos, int bytes)
            {
                byte[] b = Lesen(pos, bytes);
                uint wert = 0;
                for (int i = 0; i < bytes; i++)
                {
                    wert = _littleEndian ? wert | (uint)b[i] << (8 * i) : wert << 8 | b[i];
                }
                return wert;
            }

            /// <summary>
            /// Tag → values for SHORT, LONG and IFD entries (at most 64), else { data position, count }.
            /// </summary>
            internal Dictionary<int, uint[]> Ifd(uint pos, out uint naechstes)
            {
                Dictionary<int, uint[]> tags = new Dictionary<int, uint[]>();
                int anzahlTags = (int)Math.Min(Zahl(pos, 2), 1000);
                for (int i = 0; i < anzahlTags; i++)
                {
                    long eintrag = pos + 2 + 12 * i;
                    int tag = (int)Zahl(eintrag, 2), typ = (int)Zahl(eintrag + 2, 2);
                    uint anzahl = Zahl(eintrag + 4, 4);
                    if (anzahl == 0)
                    {
                        continue;
                    }
                    int groesse = typ == 3 ? 2 : (typ == 4 || typ == 13 ? 4 : 1);
                    long daten = groesse * anzahl <= 4 ? eintrag + 8 : Zahl(eintrag + 8, 4);
                    tags[tag] = groesse == 1
                        ? new[] { (uint)daten, anzahl }
                        : Enumerable.Range(0, (int)Math.Min(anzahl, 64)).Select(j => Zahl(daten + groesse * j, groesse)).ToArray();
                }
                naechstes = Zahl(pos + 2 + 12 * anzahlTags, 4);
                return tags;
            }
        }
    }
}
