using PrideZa.ConnectionChecks.Service.AutoDesign;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class ModifierHelperTests
    {
        // a centred bolt row, given from the centre outwards for each half: an even count starts half a
        // spacing off the centre, an odd one on it
        [Fact]
        public void BoltRowIsCentredForEvenAndOddCounts()
        {
            // 6 bolts at 60: 30, then 60 twice (bolts at 30, 90, 150 each side)
            var even = ModifierHelper.GetBoltsPositionsForCenterLine(6, 60.0);
            Assert.Equal(2, even.Count);
            Assert.Equal((30.0, 1), (even[0].Value, even[0].Count));
            Assert.Equal((60.0, 2), (even[1].Value, even[1].Count));

            // 5 bolts at 60: one on the centre, then 60 twice (bolts at 0, 60, 120)
            var odd = ModifierHelper.GetBoltsPositionsForCenterLine(5, 60.0);
            Assert.Equal((0.0, 1), (odd[0].Value, odd[0].Count));
            Assert.Equal((60.0, 2), (odd[1].Value, odd[1].Count));
        }
    }
}
