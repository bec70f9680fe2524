using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace velbeRex
{
    /// <summary>
    /// Liest die GPS-Dateien, die "GPS-Datei importieren" anbietet (*.log, *.gpx, *.xml, *.nmea):
    /// GPX-Trackpunkte oder die NMEA-Saetze $GPRMC und $GPGGA, auch das Sony-Log, das
    /// DlgKoordinatenDuplikat schreibt. Zeilen oder Punkte, die sich nicht lesen lassen, werden
    /// uebersprungen.
    /// </summary>
    public static class GpsDateiLeser
    {
        /// <summary>
        /// Liefert die Positionen der Datei in Dateireihenfolge mit ihrer Zeit, wie sie in der
        /// Datei steht (UTC).
        /// </summary>
        public static List<KeyValuePair<DateTime, Coordinates.Coordinate>> Lesen(string dateiname)
        {
            List<KeyValuePair<DateTime, Coordinates.Coordinate>> punkte = new List<KeyValuePair<DateTime, Coordinates.Coordinate>>();
            string text = File.ReadAllText(dateiname);
            if (text.TrimStart().StartsWith("<"))
            {
                // GPX (auch in *.xml): trkpt mit den Attributen lat und lon und dem Element time,
                // gleich welche GPX-Version (Namensraum).
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                foreach (XmlElement trkpt in doc.SelectNodes("//*[local-name()='trkpt']"))
                {
                    try
                    {
                        DateTime zeit = XmlConvert.ToDateTime(trkpt.SelectSingleNode("*[local-name()='time']").InnerText, XmlDateTimeSerializationMode.Utc);
                        punkte.Add(new KeyValuePair<DateTime, Coordinates.Coordinate>(zeit, new Coordinates.Coordinate(
                            double.Parse(trkpt.GetAttribute("lat"), NumberStyles.Float, CultureInfo.InvariantCulture),
                            double.Parse(trkpt.GetAttribute("lon"), NumberStyles.Float, CultureInfo.InvariantCulture))));
                    }
                    catch (Exception) { }
                }
                return punkte;
            }

            // $GPGGA hat kein Datum: es gilt das Datum des letzten gueltigen $GPRMC.
            string datum = null;
            foreach (string zeile in text.Split('\n'))
            {
                string[] f = zeile.Trim().Split(',');
                try
                {
                    // RMC: Zeit, Status (A = gueltig), Breite, N/S, Laenge, E/W, ..., Datum ddmmyy
                    if (f[0] == "$GPRMC" && f[2] == "A")
                    {
                        punkte.Add(NmeaPunkt(f[9], f[1], f[3], f[4], f[5], f[6]));
                        datum = f[9];
                    }
                    // GGA: Zeit, Breite, N/S, Laenge, E/W, Fix-Qualitaet (0 = keine Position)
                    else if (f[0] == "$GPGGA" && f[6] != "0" && datum != null)
                    {
                        punkte.Add(NmeaPunkt(datum, f[1], f[2], f[3], f[4], f[5]));
                    }
                }
                catch (Exception) { }
            }
            return punkte;
        }

        // Zeit aus ddmmyy und hhmmss[.sss], Position aus ddmm.mmmm / dddmm.mmmm; wirft, wenn ein Feld nicht passt.
        private static KeyValuePair<DateTime, Coordinates.Coordinate> NmeaPunkt(string datum, string zeit,
            string breite, string ns, string laenge, string ew)
        {
            DateTime dt = DateTime.ParseExact(datum + zeit.Substring(0, 6), "ddMMyyHHmmss", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal)
                .AddSeconds(double.Parse("0" + zeit.Substring(6), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture));
            double b = double.Parse(breite, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            double l = double.Parse(laenge, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            if ((ns != "N" && ns != "S") || (ew != "E" && ew != "W"))
            {
                throw new FormatException(ns + ew);
            }
            Coordinates.Coordinate cord = new Coordinates.Coordinate();
            cord.SetDM(Math.Truncate(b / 100), b % 100, ns == "N", Math.Truncate(l / 100), l % 100, ew == "E");
            return new KeyValuePair<DateTime, Coordinates.Coordinate>(dt, cord);
        }
    }
}
