/*
 * Pins how CheckEmailAddress treats the last domain level: an address ending in .de passes, and
 * one ending in .museum fails.
 */
using com.mivenia.framework.common;
using Xunit;

namespace velbeRex.Tests
{
    public class StringManipulationTests
    {
        [Fact]
        public void CheckEmailAddress_PrueftDieLetzteDomainStufe()
        {
            Assert.True(StringManipulation.CheckEmailAddress("anna@mail.example.de"));
            Assert.False(StringManipulation.CheckEmailAddress("anna@example.museum"));
        }
    }
}
