using GALVENO.Concrete.SingleCheckProject.Builder;
using Xunit;

namespace Tests.Concrete
{
    public class ExtremeType2DHelperTests
    {
        // the extremes a combination was picked for are named in order, joined by ", "; a value
        // without a name adds neither name nor separator; no list gives an empty description
        [Fact]
        public void ExtremesAreNamedInOrderAndUnnamedValuesAreSkipped()
        {
            Assert.Equal("maxNx, none, minMxy", ExtremeType2DHelper.GetExtremesDescription(new[] { ExtremeType2D.maxNx, ExtremeType2D.none, ExtremeType2D.minMxy }));
            Assert.Equal("minQy, maxMy", ExtremeType2DHelper.GetExtremesDescription(new[] { (ExtremeType2D)99, ExtremeType2D.minQy, (ExtremeType2D)(-1), ExtremeType2D.maxMy }));
            Assert.Equal(string.Empty, ExtremeType2DHelper.GetExtremesDescription(null));
        }
    }
}
