/*
 * Checks EXIFData's reading of date, position and orientation from JPEGs tagged with exiftool, the
 * camera time offset from Einstellungen, Bruch's fractions and the caller names in log entries.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using com.mivenia.framework.common;
using EXIFLib;
using log4net.Appender;
using velbeRex;
using Xunit;

namespace velbeRex.Tests
{
    public class ExifReadingTests
    {
        // Ein JPEG aus System.Drawing, mit exiftool getaggt, wenn Tags angegeben sind.
        private static string Jpeg(string exiftoolTags)
        {
            // Each call gets a fresh path; the caller deletes the file.
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            using (var bild = new Bitmap(8, 8))
            {
                bild.Save(datei, ImageFormat.Jpeg);
            }
            if (exiftoolTags != null)
            {
                using (var p = Process.Start(new ProcessStartInfo("exiftool", "-q -overwrite_original " + exiftoolTags + " \"" + datei + "\"") { UseShellExecute = false }))
                {
                    // Waits for exiftool to finish so the tags are in the file before it is read.
                    p.WaitForExit();
                }
            }
            return datei;
        }

        // Unter deutscher Kultur, da exiftool die Sekunden immer mit Punkt schreibt.
        [Fact]
        public void Jpeg_DatumPositionUndDrehung()
        {
            // Orientation#= writes the raw number 6, which must read back as Rechts; the W
            // reference makes the longitude negative.
            string datei = Jpeg("-DateTimeOriginal=\"2012:05:01 14:30:05\" -GPSLatitude=48.1374 -GPSLatitudeRef=N -GPSLongitude=11.5755 -GPSLongitudeRef=W -Orientation#=6");
            CultureInfo alt = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var exif = new EXIFData(datei);
                Assert.True(exif.HasEXIFDate);
                Assert.Equal(new DateTime(2012, 5, 1, 14, 30, 5), exif.EXIFDate);
                Assert.True(exif.HasGPSValues);
                Assert.Equal(48.1374, exif.Latitude, 6);
                Assert.Equal(-11.5755, exif.Longitude, 6);
                Assert.Equal(EXIFData.RotateDirection.Rechts, exif.Drehung);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = alt;
                File.Delete(datei);
            }
        }

        [Fact]
        public void Kameraversatz_WirdBeimLesenAddiert()
        {
            string datei = Jpeg("-DateTimeOriginal=\"2012:05:01 14:30:05\"");
            // The offsets live on the shared Einstellungen.Instanz, so finally sets them back to 0
            // for other tests. Trace: 14:30:05 + 1 h = 15:30:05, - 30 min = 15:00:05, + 15 s =
            // 15:00:20.
            Einstellungen.Instanz.IncrementHours = 1;
            Einstellungen.Instanz.IncrementMinutes = -30;
            Einstellungen.Instanz.IncrementSeconds = 15;
            try
            {
                Assert.Equal(new DateTime(2012, 5, 1, 15, 0, 20), new EXIFData(datei).EXIFDate);
            }
            finally
            {
                Einstellungen.Instanz.IncrementHours = Einstellungen.Instanz.IncrementMinutes = Einstellungen.Instanz.IncrementSeconds = 0;
                File.Delete(datei);
            }
        }

        [Fact]
        public void JpegOhneExif_KeineDaten()
        {
            string datei = Jpeg(null);
            try
            {
                // An untagged JPEG from System.Drawing has no date or GPS, and the orientation is
                // then Keine.
                var exif = new EXIFData(datei);
                Assert.False(exif.HasEXIFDate);
                Assert.False(exif.HasGPSValues);
                Assert.Equal(EXIFData.RotateDirection.Keine, exif.Drehung);
            }
            finally
            {
                File.Delete(datei);
            }
        }

        [Theory]
        [InlineData(12.34, 1234, 100)]
        [InlineData(12.0, 12, 1)]
        [InlineData(1.0 / 3, 3333333, 10000000)]
        public void Bruch_ZaehlerUeberZehnerpotenz(double wert, int zaehler, int nenner)
        {
            // The denominator is the power of ten for the decimal places and is not reduced: 12.34
            // gives 1234/100, not 617/50; 12.0 gives 12/1; 1/3 is held to seven places,
            // 3333333/10000000.
            var bruch = new Bruch(wert);
            Assert.Equal(zaehler, bruch.Numerator);
            Assert.Equal(nenner, bruch.Denominator);
        }

        // Der Eintrag nennt den Aufrufer des Loggers, nicht den Logger (Datei und Zeile nur mit Debug-Symbolen, unter Mono mit --debug).
        [Fact]
        public void LogEintrag_NenntAufruferKlasseUndMethode()
        {
            var speicher = new MemoryAppender();
            // The MemoryAppender is attached to the repository of EXIFData's assembly so that its
            // log entries can be inspected.
            log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(EXIFData).Assembly), speicher);
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            // The path was never written, yet construction must not throw; it logs a message
            // holding the path, which Single then picks out.
            new EXIFData(datei);
            var ort = speicher.GetEvents().Single(e => e.RenderedMessage.Contains(datei)).LocationInformation;
            Assert.Equal("com.mivenia.metadata.ExifAnalyzer", ort.ClassName);
            Assert.Equal("set_Filename", ort.MethodName);
            // A formatted entry too.
            StringManipulation.EntferneUmlaute("Mühle");
            Assert.Equal("EntferneUmlaute", speicher.GetEvents().Single(e => e.RenderedMessage.Contains("Muehle")).LocationInformation.MethodName);
        }
    }
}
