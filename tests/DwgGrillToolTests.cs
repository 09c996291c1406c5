using DwgGrillToolControl;
using Xunit;

namespace Tests
{
    public class DwgGrillToolTests
    {
        [Fact]
        public void CompareOrdersListNumbersByPrefixThenByNumber()
        {
            // With equal prefixes the result is the difference of the numbers, 12 − 3 = 9. A
            // missing number counts as 0.
            Assert.Equal(9, DbDumper.Compare("PD12", "PD3"));
            Assert.True(DbDumper.Compare("PA9", "PB1") < 0);
            Assert.Equal(0, DbDumper.Compare("AP", "AP0"));
        }
    }
}
