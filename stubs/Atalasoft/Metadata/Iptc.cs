// Stand-in for Atalasoft DotImage: IPTC records (IIM) in the "Photoshop 3.0" APP13 segment of a JPEG file.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace Atalasoft.Imaging.Metadata
{
    public class IptcTag
    {
        internal readonly int Record;
        internal readonly int DataSet;

        /// <summary>
        /// A record:dataset entry, e.g. 2:90 City. The third argument (the callers pass 0) is not needed.
        /// </summary>
        public IptcTag(int record, int dataSet, int x, string data)
        {
            Record = record;
            DataSet = dataSet;
            Data = data;
        }

        public string ID
        {
            get { return Record + ":" + DataSet; }
        }

        public string Data { get; }

        public override string ToString()
        {
            return Data;
        }
    }

    public class IptcCollection : Collection<IptcTag>
    {
        /// <summary>
        /// The IIM datasets (0x1C, record, dataset, length, bytes) in UTF-8, led by 1:90 "ESC % G"
        /// that declares it.
        /// </summary>
        internal byte[] ToIim()
        {
            MemoryStream w = new MemoryStream();
            foreach (IptcTag t in new[] { new IptcTag(1, 90, 0, Utf8) }.Concat(this.Where(t => t.ID != "1:90")).OrderBy(t => t.Record))
            {
                byte[] b = Encoding.UTF8.GetBytes(t.Data);
                w.Write(new byte[] { 0x1C, (byte)t.Record, (byte)t.DataSet, (byte)(b.Length >> 8), (byte)b.Length }, 0, 5);
                w.Write(b, 0, b.Length);
            }
            return w.ToArray();
        }

        internal const string Utf8 = "\u001b%G";
    }

    public class IptcParser
    {
        /// <summary>
        /// The IPTC records of a JPEG file, or null if it has none. Text is Latin-1 unless 1:90
        /// declares UTF-8.
        /// </summary>
        public IptcCollection ParseFromImage(string path)
        {
            byte[] d = JpegMarker.Datei(path);
            int sos;
            JpegMarker ps = d[0] == 0xFF && d[1] == 0xD8 ? JpegMarker.Segmente(d, out sos).FirstOrDefault(m => m.Type == JpegMarkerTypes.Iptc) : null;
            if (ps == null)
                return null;
            var iptc = Ressourcen(ps.Data).FirstOrDefault(r => r.Id == 0x0404);
            if (iptc.Id == 0)
                return null;
            byte[] b = ps.Data;
            IptcCollection c = new IptcCollection();
            Encoding text = Encoding.GetEncoding(28591);
            for (int p = iptc.Daten; p + 5 <= iptc.Daten + iptc.Laenge && b[p] == 0x1C; p += 5 + (b[p + 3] << 8 | b[p + 4]))
            {
                IptcTag t = new IptcTag(b[p + 1], b[p + 2], 0, text.GetString(b, p + 5, b[p + 3] << 8 | b[p + 4]));
                if (t.ID == "1:90" && t.Data == IptcCollection.Utf8)
                    text = Encoding.UTF8;
                c.Add(t);
            }
            return c;
        }

        /// <summary>
        /// The 8BIM image resources of a "Photoshop 3.0" payload: id, start, start and length of
        /// the data, end (the name and the data are padded to even lengths).
        /// </summary>
        internal static IEnumerable<(int Id, int Start, int Daten, int Laenge, int Ende)> Ressourcen(byte[] ps)
        {
            int p = 14;
            while (p + 12 <= ps.Length && Encoding.ASCII.GetString(ps, p, 4) == "8BIM")
            {
                int name = ps[p + 6] + 1;
                int daten = p + 6 + name + name % 2 + 4;
                int laenge = ps[daten - 4] << 24 | ps[daten - 3] << 16 | ps[daten - 2] << 8 | ps[daten - 1];
                yield return (ps[p + 4] << 8 | ps[p + 5], p, daten, laenge, daten + laenge + laenge % 2);
                p = daten + laenge + laenge % 2;
            }
        }
    }
}
