/*
 * Checks that TransferGPSData writes the new position and city into a copied image while the
 * source's other metadata stays, reading the copy back with the exiftool command-line tool.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Coordinates;
using EXIFLib;
using Xunit;

namespace velbeRex.Tests
{
    public class ExifExportTests
    {
        private static string Exiftool(string argumente)
        {
            using (var p = Process.Start(new ProcessStartInfo("exiftool", argumente) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // The output is read to the end before WaitForExit, so a full output pipe cannot
                // block exiftool while the test waits.
                string ausgabe = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return ausgabe;
            }
        }

        // Der Export wie in ExifDatenSchreibenServiceImplementation: Kopie anlegen, dann TransferGPSData.
        // .jpg wird verlustfrei umkopiert (Quelle mit EXIF, IPTC und alter Position), .png neu als JPEG kodiert.
        [Theory]
        [InlineData(".jpg")]
        [InlineData(".png")]
        public void TransferGPSData_PositionUndOrtInDerKopie_QuelldatenBleiben(string endung)
        {
            // A folder named by a new GUID keeps runs apart; finally deletes it with its contents.
            string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(ordner);
            string quelle = Path.Combine(ordner, "quelle" + endung), kopie = Path.Combine(ordner, "kopie" + endung);
            try
            {
                using (var bild = new Bitmap(16, 16))
                {
                    bild.Save(quelle, endung == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Png);
                }
                // exiftool's -f prints "-" for a missing tag, so a PNG source expects four dashes
                // for Make, date, keywords and thumbnail length.
                string[] quelldaten = { "-", "-", "-", "-" };
                if (endung == ".jpg")
                {
                    // Das ungetaggte Bild wird seine eigene Vorschau (IFD1).
                    quelldaten = new[] { "Testkamera", "2014:05:01 10:00:00", "Urlaub", new FileInfo(quelle).Length.ToString() };
                    Exiftool("-q -overwrite_original -Make=Testkamera -DateTimeOriginal=\"2014:05:01 10:00:00\" -Keywords=Urlaub \"-ThumbnailImage<=" + quelle
                        + "\" -GPSLatitude=1 -GPSLatitudeRef=N -GPSLongitude=2 -GPSLongitudeRef=E \"" + quelle + "\"");
                }
                File.Copy(quelle, kopie, true);

                EXIFData.TransferGPSData(quelle, kopie, new Coordinate(-33.8568, 151.2153), "Sydney");

                // -a zeigt doppelte Tags (GPS-Einträge, IPTC-Segmente) als eigene Zeilen.
                Assert.Equal(new[] { "JPEG", "-", "S", "33.8568", "E", "151.2153", "Sydney" }.Concat(quelldaten),
                    Exiftool("-a -n -s3 -f -FileType -Warning -GPS:GPSL* -City -Make -DateTimeOriginal -Keywords -ThumbnailLength \"" + kopie + "\"")
                        .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            finally
            {
                Directory.Delete(ordner, true);
            }
        }
    }
}
