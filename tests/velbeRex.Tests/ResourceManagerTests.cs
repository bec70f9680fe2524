/*
 * Checks label lookup in ResourceManager. A new instance answers in German, setting Language
 * switches the table, and an unknown key throws. A scan of the program's sources then requires
 * every literal key to resolve in all five languages.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using com.mivenia.resource;
using Xunit;

namespace velbeRex.Tests
{
    public class ResourceManagerTests
    {
        [Fact]
        public void Sprachwechsel_LiestDieTabelleDerSprache()
        {
            var rm = new ResourceManager();
            Assert.Equal("Bild öffnen...", rm.GetLabel("bild oeffnen..."));
            rm.Language = ISOCode.EN;
            Assert.Equal("Open image...", rm.GetLabel("bild oeffnen..."));
        }

        [Fact]
        public void UnbekannterSchluessel_Wirft()
        {
            Assert.Throws<Exception>(() => new ResourceManager().GetLabel("gibt es nicht"));
        }

        // Every key that the program passes to GetLabel stands in all five tables.
        [Fact]
        public void JederSchluesselDesProgramms_InAllenTabellen()
        {
            // Only keys written as a string literal right inside GetLabel("...") are collected;
            // keys passed through variables are not found.
            var schluessel = Directory.GetFiles(Path.Combine(Wurzel(), "005_velbeRex", "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetLabel\\(\"([^\"]*)\"").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            // The lower bound keeps the language loop from passing vacuously when the scan matches
            // no keys.
            Assert.True(schluessel.Count >= 122);
            var rm = new ResourceManager();
            foreach (ISOCode sprache in new[] { ISOCode.DE, ISOCode.EN, ISOCode.FR, ISOCode.ES, ISOCode.IT })
            {
                rm.Language = sprache;
                // A key counts as missing when GetLabel throws or when it returns the placeholder
                // "*** ? ***".
                var fehlend = schluessel.Where(k => { try { return rm.GetLabel(k) == "*** ? ***"; } catch (Exception) { return true; } }).ToList();
                Assert.True(fehlend.Count == 0, sprache + ": " + string.Join(" | ", fehlend));
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path, and two levels up from its folder is
        /// the root that holds 005_velbeRex.
        /// </summary>
        private static string Wurzel([CallerFilePath] string datei = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(datei), "..", ".."));
        }
    }
}
