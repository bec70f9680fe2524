/*
 * Checks Coordinate conversions between degree-minute-second, decimal and string input, that Y
 * follows a later latitude change, and the distance scale of 60 nautical miles per degree.
 */
using Coordinates;
using Xunit;

namespace velbeRex.Tests
{
    public class CoordinateTests
    {
        [Fact]
        public void GradMinutenSekunden_UndDezimalgrad_StimmenUeberein()
        {
            var c = new Coordinate();
            // 47° 30' 36" gives 47 + 30/60 + 36/3600 = 47.51, and the false east flag turns 8° 15'
            // into the western -8.25.
            c.SetDMS(47, 30, 36, true, 8, 15, 0, false);
            c.GetD(out double lat, out double lon);
            Assert.Equal(47.51, lat, 9);
            Assert.Equal(-8.25, lon, 9);

            c.GetDMS(out double latDeg, out double latMin, out double latSec, out bool north,
                     out double lonDeg, out double lonMin, out double lonSec, out bool east);
            Assert.Equal(new[] { 47.0, 30, 36, 8, 15, 0 }, new[] { latDeg, latMin, latSec, lonDeg, lonMin, lonSec });
            Assert.True(north);
            Assert.False(east);

            // Only "N" and "E" count as north and east.
            var s = new Coordinate();
            // 30.6 minutes equal 30' 36", so this string form must equal c; "W" gives the negative
            // longitude.
            s.SetDM_FromString("47", "30.6", "N", "8", "15", "W");
            Assert.Equal(c, s);
            s.SetDM_FromString("47", "30.6", "n", "8", "15", "W");
            Assert.NotEqual(c, s);
        }

        [Fact]
        public void X_FolgtNeuemBreitengrad()
        {
            // Elipsoid and Zoom are static, so these values stay set for every later Coordinate in
            // the run.
            Coordinate.Elipsoid = 1;
            Coordinate.Zoom = 1;
            var c = new Coordinate(47.0, 8.0);
            int y = c.Y;
            c.Latitude = 48.0;
            Assert.NotEqual(y, c.Y);
        }

        [Fact]
        public void Distance_60SeemeilenJeGrad()
        {
            // One degree is 60 nautical miles of 1852 m, 111120 m; the equator from -45° to 45°
            // spans 90 of them.
            Assert.Equal(111120.0, new Coordinate(47.0, 8.0).Distance(new Coordinate(48.0, 8.0)), 3);
            Assert.Equal(90 * 111120.0, new Coordinate(0.0, -45.0).Distance(new Coordinate(0.0, 45.0)), 3);
        }
    }
}
