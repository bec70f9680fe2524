// Stand-in for Atalasoft DotImage: EXIF tags of JPEG and TIFF-based files, read and written as TIFF blocks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace Atalasoft.Imaging.Metadata
{
    /// <summary>
    /// The tag number; other tags are held by casting their number.
    /// </summary>
    public enum ExifTagID
    {
        GpsLatitudeRef = 1,
        GpsLatitude = 2,
        GpsLongitudeRef = 3,
        GpsLongitude = 4
    }

    /// <summary>
    /// Image is IFD0, Thumbnail is IFD1.
    /// </summary>
    public enum ExifTagIfd
    {
        Image,
        Exif,
        Gps,
        Interop,
        Thumbnail
    }

    public enum TiffTagDataType
    {
        Byte = 1, Ascii, Short, Long, Rational, SByte, Undefined, SShort, SLong, SRational, Float, Double
    }

    public class Rational
    {
        public Rational(int numerator, int denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public int Numerator { get; }

        public int Denominator { get; }

        public override string ToString()
        {
            return Numerator + "/" + Denominator;
        }
    }

    /// <summary>
    /// Data is a string for Ascii, a byte[] for Byte, SByte and Undefined, a Rational for the
    /// rationals, otherwise the number; several values are an array.
    /// </summary>
    public class ExifTag
    {
        // Names of the tags the stand-in knows; the keys of GPS tags start with G, their ids overlap.
        private static readonly Dictionary<string, string> Namen = ("270 ImageDescription,271 Make,272 Model,274 Orientation,"
            + "282 XResolution,283 YResolution,296 ResolutionUnit,305 Software,306 DateTime,315 Artist,33432 Copyright,"
            + "33434 ExposureTime,33437 FNumber,34850 ExposureProgram,34855 ISOSpeedRatings,36864 ExifVersion,"
            + "36867 DateTimeOriginal,36868 DateTimeDigitized,37377 ShutterSpeedValue,37378 ApertureValue,"
            + "37380 ExposureBiasValue,37381 MaxApertureValue,37383 MeteringMode,37384 LightSource,37385 Flash,"
            + "37386 FocalLength,40961 ColorSpace,40962 PixelXDimension,40963 PixelYDimension,41986 ExposureMode,"
            + "41987 WhiteBalance,41988 DigitalZoomRatio,41989 FocalLengthIn35mmFilm,41990 SceneCaptureType,"
            + "G0 GpsVersionID,G1 GpsLatitudeRef,G2 GpsLatitude,G3 GpsLongitudeRef,G4 GpsLongitude,G5 GpsAltitudeRef,"
            + "G6 GpsAltitude,G7 GpsTimeStamp,G18 GpsMapDatum,G29 GpsDateStamp").Split(',').ToDictionary(s => s.Split(' ')[0], s => s.Split(' ')[1]);

        public ExifTag(ExifTagID id, ExifTagIfd ifd, object data, TiffTagDataType type)
        {
            ID = id;
            Ifd = ifd;
            Data = data;
            Type = type;
        }

        public ExifTagID ID { get; }

        public ExifTagIfd Ifd { get; }

        public object Data { get; set; }

        public TiffTagDataType Type { get; }

        /// <summary>
        /// "Name: value"; tags without a known name give "Unknown 0x....: value".
        /// </summary>
        public override string ToString()
        {
            string name;
            if (Ifd > ExifTagIfd.Gps || !Namen.TryGetValue((Ifd == ExifTagIfd.Gps ? "G" : "") + (int)ID, out name))
                name = "Unknown 0x" + ((int)ID).ToString("X4");
            Array werte = Data as Array;
            return name + ": " + (werte == null ? Data : string.Join(", ", werte.Cast<object>()));
        }
    }

    public class ExifParser
    {
        /// <summary>
        /// The tags of IFD0, the Exif, GPS and Interop IFDs and IFD1 of a JPEG (APP1 "Exif") or
        /// TIFF-based file (TIFF, most RAW formats); null if it has no EXIF.
        /// </summary>
        public ExifCollection ParseFromImage(string path)
        {
            byte[] tiff = JpegMarker.Datei(path);
            ExifCollection c = new ExifCollection();
            if (tiff[0] == 0xFF && tiff[1] == 0xD8)
            {
                int sos;
                JpegMarker exif = JpegMarker.Segmente(tiff, out sos).FirstOrDefault(m => m.Type == JpegMarkerTypes.Exif);
                if (exif == null)
                    return null;
                tiff = c.Block = exif.Data.Skip(6).ToArray();
            }
            bool le = tiff[0] == 0x49;
            if (tiff[0] != tiff[1] || (tiff[0] != 0x49 && tiff[0] != 0x4D) || Tiff.U(tiff, 2, 2, le) != 42)
                return null;
            Ifd(c, tiff, le, (int)Tiff.U(tiff, 4, 4, le), ExifTagIfd.Image);
            return c;
        }

        private static void Ifd(ExifCollection c, byte[] t, bool le, int start, ExifTagIfd ifd)
        {
            int n = (int)Tiff.U(t, start, 2, le);
            for (int e = start + 2; e < start + 2 + 12 * n; e += 12)
            {
                int id = (int)Tiff.U(t, e, 2, le);
                int anzahl = (int)Tiff.U(t, e + 4, 4, le);
                TiffTagDataType typ = (TiffTagDataType)Tiff.U(t, e + 2, 2, le);
                // other types (e.g. 13, an IFD in some RAW files) are skipped
                if (typ < TiffTagDataType.Byte || typ > TiffTagDataType.Double)
                    continue;
                int p = Tiff.Groesse[(int)typ] * anzahl > 4 ? (int)Tiff.U(t, e + 8, 4, le) : e + 8;
                c.Add(new ExifTag((ExifTagID)id, ifd, Tiff.Lesen(t, p, typ, anzahl, le), typ));
                if (id == 34665 || id == 34853 || id == 40965)
                    Ifd(c, t, le, (int)Tiff.U(t, p, 4, le), id == 34665 ? ExifTagIfd.Exif : id == 34853 ? ExifTagIfd.Gps : ExifTagIfd.Interop);
            }
            int naechste = (int)Tiff.U(t, start + 2 + 12 * n, 4, le);
            if (ifd == ExifTagIfd.Image && naechste != 0)
                Ifd(c, t, le, naechste, ExifTagIfd.Thumbnail);
        }
    }

    public class ExifCollection : Collection<ExifTag>
    {
        // IFD0 tags a non-JPEG source passes on; its image structure tags do not belong in a JPEG.
        private static readonly int[] Beschreibend = { 270, 271, 272, 274, 282, 283, 296, 305, 306, 315, 33432 };

        /// <summary>
        /// The TIFF block of a JPEG source, kept verbatim by ToByteArray.
        /// </summary>
        internal byte[] Block;

        /// <summary>
        /// A tag replaces one of the same IFD and ID, so an already geotagged source takes the new position.
        /// </summary>
        protected override void InsertItem(int index, ExifTag item)
        {
            int i = Items.ToList().FindIndex(t => t.Ifd == item.Ifd && t.ID == item.ID);
            if (i < 0)
                base.InsertItem(index, item);
            else
                SetItem(i, item);
        }

        /// <summary>
        /// The EXIF APP1 payload. A JPEG source's TIFF block stays as it was (MakerNote and
        /// thumbnail keep their offsets); a new GPS IFD and a copy of IFD0 pointing to it are
        /// appended. Otherwise IFD0's descriptive tags, the Exif IFD and the GPS IFD are written.
        /// </summary>
        public byte[] ToByteArray()
        {
            bool neu = Block == null;
            byte[] basis = Block ?? new byte[] { 0x49, 0x49, 42, 0, 8, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            bool le = basis[0] == 0x49;
            MemoryStream w = new MemoryStream();
            w.Write(basis, 0, basis.Length);
            List<ExifTag> gps = this.Where(t => t.Ifd == ExifTagIfd.Gps).ToList();
            if (!gps.Exists(t => t.ID == 0))
                gps.Add(new ExifTag(0, ExifTagIfd.Gps, new byte[] { 2, 2, 0, 0 }, TiffTagDataType.Byte));
            List<ExifTag> ifd0 = this.Where(t => t.Ifd == ExifTagIfd.Image && (int)t.ID != 34853 && (!neu || Beschreibend.Contains((int)t.ID))).ToList();
            ifd0.Add(new ExifTag((ExifTagID)34853, ExifTagIfd.Image, Ifd(w, le, gps, 0), TiffTagDataType.Long));
            // a non-JPEG source's Exif IFD without the Interop pointer and the MakerNote, whose offsets point into the source
            List<ExifTag> exif = this.Where(t => neu && t.Ifd == ExifTagIfd.Exif && (int)t.ID != 40965 && (int)t.ID != 37500).ToList();
            if (exif.Count > 0)
                ifd0.Add(new ExifTag((ExifTagID)34665, ExifTagIfd.Image, Ifd(w, le, exif, 0), TiffTagDataType.Long));
            // the copy of IFD0 keeps the link to IFD1
            int alt = (int)Tiff.U(basis, 4, 4, le);
            uint ifd0Start = Ifd(w, le, ifd0, (uint)Tiff.U(basis, alt + 2 + 12 * (int)Tiff.U(basis, alt, 2, le), 4, le));
            w.Position = 4;
            Tiff.P(w, ifd0Start, 4, le);
            return Encoding.ASCII.GetBytes("Exif\0\0").Concat(w.ToArray()).ToArray();
        }

        /// <summary>
        /// Appends an IFD (entries sorted by ID, then the values longer than 4 bytes) and returns its offset.
        /// </summary>
        private static uint Ifd(MemoryStream w, bool le, List<ExifTag> tags, uint naechste)
        {
            if (w.Length % 2 == 1)
                w.WriteByte(0);
            uint start = (uint)w.Length;
            tags = tags.OrderBy(t => (int)t.ID).ToList();
            List<byte[]> werte = tags.Select(t => Tiff.Wert(t, le)).ToList();
            uint daten = start + 6 + 12 * (uint)tags.Count;
            Tiff.P(w, (uint)tags.Count, 2, le);
            for (int i = 0; i < tags.Count; i++)
            {
                Tiff.P(w, (uint)tags[i].ID, 2, le);
                Tiff.P(w, (uint)tags[i].Type, 2, le);
                Tiff.P(w, (uint)(werte[i].Length / Tiff.Groesse[(int)tags[i].Type]), 4, le);
                if (werte[i].Length > 4)
                {
                    Tiff.P(w, daten, 4, le);
                    daten += (uint)(werte[i].Length + werte[i].Length % 2);
                }
                else
                    w.Write(werte[i].Concat(new byte[4 - werte[i].Length]).ToArray(), 0, 4);
            }
            Tiff.P(w, naechste, 4, le);
            foreach (byte[] b in werte.Where(b => b.Length > 4))
            {
                w.Write(b, 0, b.Length);
                if (b.Length % 2 == 1)
                    w.WriteByte(0);
            }
            return start;
        }
    }

    /// <summary>
    /// Values of TIFF fields in either byte order.
    /// </summary>
    internal static class Tiff
    {
        internal static readonly int[] Groesse = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        internal static ulong U(byte[] b, int p, int n, bool le)
        {
            ulong v = 0;
            for (int i = 0; i < n; i++)
                v |= (ulong)b[p + i] << 8 * (le ? i : n - 1 - i);
            return v;
        }

        internal static void P(Stream w, ulong v, int n, bool le)
        {
            for (int i = 0; i < n; i++)
                w.WriteByte((byte)(v >> 8 * (le ? i : n - 1 - i)));
        }

        internal static object Lesen(byte[] t, int p, TiffTagDataType typ, int anzahl, bool le)
        {
            if (typ == TiffTagDataType.Ascii)
                return Latin1.GetString(t, p, anzahl).TrimEnd('\0');
            if (Groesse[(int)typ] == 1)
            {
                byte[] b = new byte[anzahl];
                Array.Copy(t, p, b, 0, anzahl);
                return b;
            }
            object[] werte = new object[anzahl];
            for (int i = 0; i < anzahl; i++)
                werte[i] = Element(t, p + i * Groesse[(int)typ], typ, le);
            if (anzahl == 1)
                return werte[0];
            Array a = Array.CreateInstance(anzahl > 0 ? werte[0].GetType() : typeof(object), anzahl);
            Array.Copy(werte, a, anzahl);
            return a;
        }

        private static object Element(byte[] t, int p, TiffTagDataType typ, bool le)
        {
            switch (typ)
            {
                case TiffTagDataType.Short: return (ushort)U(t, p, 2, le);
                case TiffTagDataType.SShort: return (short)U(t, p, 2, le);
                case TiffTagDataType.Long: return (uint)U(t, p, 4, le);
                case TiffTagDataType.SLong: return (int)U(t, p, 4, le);
                case TiffTagDataType.Float: return BitConverter.ToSingle(BitConverter.GetBytes((uint)U(t, p, 4, le)), 0);
                case TiffTagDataType.Double: return BitConverter.Int64BitsToDouble((long)U(t, p, 8, le));
                default: return new Rational((int)U(t, p, 4, le), (int)U(t, p + 4, 4, le));
            }
        }

        internal static byte[] Wert(ExifTag t, bool le)
        {
            if (t.Data is string)
                return Latin1.GetBytes(t.Data + "\0");
            if (t.Data is byte[])
                return (byte[])t.Data;
            MemoryStream w = new MemoryStream();
            foreach (object v in t.Data as Array ?? new[] { t.Data })
            {
                if (v is Rational)
                {
                    P(w, (uint)((Rational)v).Numerator, 4, le);
                    P(w, (uint)((Rational)v).Denominator, 4, le);
                }
                else if (v is float)
                    P(w, BitConverter.ToUInt32(BitConverter.GetBytes((float)v), 0), 4, le);
                else if (v is double)
                    P(w, (ulong)BitConverter.DoubleToInt64Bits((double)v), 8, le);
                else
                    P(w, (ulong)Convert.ToInt64(v), Groesse[(int)t.Type], le);
            }
            return w.ToArray();
        }
    }
}
