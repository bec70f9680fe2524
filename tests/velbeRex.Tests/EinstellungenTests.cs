/*
 * Checks that Einstellungen replaces out-of-range configuration values with fixed fallbacks,
 * reading them in a separate AppDomain whose configuration file the test writes, under a chosen
 * culture.
 */
using System;
using System.Globalization;
using System.IO;
using com.mivenia.resource;
using Xunit;

namespace velbeRex.Tests
{
    public class EinstellungenTests
    {
        // Runs in its own AppDomain, whose configuration file holds the settings under test.
        public class Probe : MarshalByRefObject
        {
            private class Gelesen : Einstellungen { }

            /// <summary>
            /// Sets the thread culture for the read and restores it in finally; the six values come
            /// back as plain ints in one array, which can cross the domain boundary.
            /// </summary>
            public int[] Lesen(string kultur)
            {
                CultureInfo alt = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo(kultur);
                try
                {
                    var e = new Gelesen();
                    return new[] { e.TimeOutGeoNameService, e.ZoomLevel, e.Unschaerfe, e.Kartentyp, e.Schrittweite, (int)e.ResourceManager.Language };
                }
                finally
                {
                    CultureInfo.CurrentCulture = alt;
                }
            }
        }

        [Fact]
        public void WerteAusserhalbDesBereichs_FallenZurueck()
        {
            string config = Path.GetTempFileName();
            // Each value here is expected to fall back: TimeOutGeoNameService 121 to 20, Zoomlevel
            // 0 to 15, MatchPeriod 241 to 30 (Unschaerfe), Maptype 4 to 2, StepDistance 5001 to
            // 50.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"Language\" value=\"xx\"/>"
                + "<add key=\"TimeOutGeoNameService\" value=\"121\"/><add key=\"Zoomlevel\" value=\"0\"/>"
                + "<add key=\"MatchPeriod\" value=\"241\"/><add key=\"Maptype\" value=\"4\"/>"
                + "<add key=\"StepDistance\" value=\"5001\"/></appSettings></configuration>");
            // ApplicationBase is the test assembly's folder so the new domain can load Probe;
            // because Probe derives from MarshalByRefObject, the unwrapped object is a proxy into
            // that domain.
            var domain = AppDomain.CreateDomain("Einstellungen", null, new AppDomainSetup {
                ApplicationBase = Path.GetDirectoryName(typeof(Probe).Assembly.Location), ConfigurationFile = config });
            try
            {
                var probe = (Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
                // An unknown language code gives way to the culture's language.
                Assert.Equal(new[] { 20, 15, 30, 2, 50, (int)ISOCode.FR }, probe.Lesen("fr-CH"));
                // A culture without a language name gives English.
                Assert.Equal((int)ISOCode.EN, probe.Lesen("")[5]);
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }
}
