using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using Xunit;

namespace Tests.Connections
{
    public class AnchorageTypeFactoryTests
    {
        // the base plate shear report shows the shear lug breakout check only when the cone setting
        // covers shear: (Both|Shear) = 4|2 = 6 holds the bits of Shear (2) and Both (4), not Tension (1)
        [Theory]
        [InlineData(ConeBreakoutCheckType.Shear, true)]
        [InlineData(ConeBreakoutCheckType.Both, true)]
        [InlineData(ConeBreakoutCheckType.Tension, false)]
        public void ShearLugBreakoutIsCheckedForShearOrBoth(ConeBreakoutCheckType type, bool expected)
        {
            Assert.Equal(expected, AnchorageTypeFactory.IsConeBreakoutCheckTypeBothOrShear(type));
        }
    }
}
