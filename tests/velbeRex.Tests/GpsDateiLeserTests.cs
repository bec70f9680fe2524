/*
 * Checks GpsDateiLeser.Lesen on GPX, NMEA and a log that starts with a header line before its NMEA
 * lines, including skipped bad points, both decimal-separator cultures and an empty file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Coordinates;
using velbeRex;
using Xunit;

namespace velbeRex.Tests
{
    public class GpsDateiLeserTests
    {
        private static List<KeyValuePair<DateTime, Coordinate>> Lesen(string inhalt)
        {
            string datei = Path.GetTempFileName();
            File.WriteAllText(datei, inhalt);
            // The returned list is taken before finally deletes the temporary file.
            try { return GpsDateiLeser.Lesen(datei); }
            finally { File.Delete(datei); }
        }

        [Fact]
        public void Gpx_TrackpunkteInDateireihenfolge_UnlesbarerPunktUebersprungen()
        {
            var p = Lesen("<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
                + "<trkpt lat=\"47.5\" lon=\"8.25\"><time>2014-05-01T10:00:00Z</time></trkpt>"
                + "<trkpt lat=\"x\" lon=\"8.3\"><time>2014-05-01T10:00:30Z</time></trkpt>"
                + "<trkpt lat=\"-33.75\" lon=\"-151.5\"><time>2014-05-01T10:01:00Z</time></trkpt>"
                + "</trkseg></trk></gpx>");
            // The point with lat "x" is dropped and the other two keep file order; the expected
            // times are the clock times written with Z.
            Assert.Equal(2, p.Count);
            Assert.Equal(new DateTime(2014, 5, 1, 10, 0, 0), p[0].Key);
            Assert.Equal(new Coordinate(47.5, 8.25), p[0].Value);
            Assert.Equal(new DateTime(2014, 5, 1, 10, 1, 0), p[1].Key);
            Assert.Equal(new Coordinate(-33.75, -151.5), p[1].Value);
        }

        [Fact]
        public void Nmea_RmcUndGgaMitDatumDesLetztenRmc_DefekteZeilenUebersprungen()
        {
            var p = Lesen("$GPGGA,095900,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n"
                + "$GPRMC,100000.50,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A\r\n"
                + "$GPRMC,100001,A,48x7.038,N,01131.000,E,,,230394,,,*00\r\n"
                + "$GPRMC,100002,V,4807.038,N,01131.000,E,,,230394,,,*00\r\n"
                + "$GPGGA,100003,3345.000,S,15130.000,W,1,08,0.9,545.4,M,46.9,M,,*47\r\n");
            // The first GGA comes before any RMC, so it has no date yet; the "48x7.038" line and
            // the status V line are skipped. Fields are ddmm.mmm: 4807.038 N is 48 + 7.038/60,
            // 3345.000 S is -33.75.
            Assert.Equal(2, p.Count);
            // 230394 reads as 23 March 1994, and the .50 in the time keeps 500 ms.
            Assert.Equal(new DateTime(1994, 3, 23, 10, 0, 0, 500), p[0].Key);
            Assert.Equal(new Coordinate(48 + 7.038 / 60, 11 + 31.0 / 60), p[0].Value);
            // The last GGA takes the date of the RMC before it.
            Assert.Equal(new DateTime(1994, 3, 23, 10, 0, 3), p[1].Key);
            Assert.Equal(new Coordinate(-33.75, -151.5), p[1].Value);
        }

        // Die Zeilen wie DlgKoordinatenDuplikat sie schreibt; Komma- und Punktkultur.
        [Theory]
        [InlineData("de-DE")]
        [InlineData("en-US")]
        public void SonyLog_LiestDieGeschriebenenKoordinatenZurueck(string kultur)
        {
            CultureInfo alt = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(kultur);
            try
            {
                Coordinate[] cords = { new Coordinate(47.1234567, 8.5432109), new Coordinate(-33.5, -151.0) };
                string log = "@Sonygps/ver1.0/wgs-84\r\n";
                foreach (Coordinate c in cords)
                {
                    // Under de-DE a decimal comma in these fields would add a field to the
                    // comma-separated line, so the round trip needs written and read values that
                    // do not follow the culture.
                    log += "$GPRMC,100000,A," + c.LatitudeForLog + "," + (c.Latitude >= 0 ? "N" : "S") + ","
                        + c.LongitudeForLog + "," + (c.Longitude >= 0 ? "E" : "W") + ",,,010514,,,*00\r\n";
                }
                var p = Lesen(log);
                Assert.Equal(cords, new[] { p[0].Value, p[1].Value });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = alt;
            }
        }

        [Fact]
        public void LeereDatei_KeinePunkte()
        {
            // An empty file gives an empty list rather than null or an exception.
            Assert.Empty(Lesen(""));
        }
    }
}
