/*
 * Checks the edges of DataManager's "last" queries: none on an empty list, and a single added
 * image is also the last.
 */
using Xunit;

namespace velbeRex.Tests
{
    public class DataManagerTests
    {
        [Fact]
        public void LetztesBildUndLetzteKoordinate_AuchAmRand()
        {
            var dm = new DataManager(50, 30);
            Assert.False(dm.GetLastCoordinate());
            dm.AddImagepath("a.jpg", 0, "?");
            Assert.True(dm.GetLastImage(out string pfad));
            Assert.Equal("a.jpg", pfad);
        }
    }
}
