using System;
using PrideZa.Common;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class ProductVersionToFeatureMapperTests
    {
        // a major version the mapper does not know gets no version feature to ask a seat for
        [Fact]
        public void UnknownVersionIsRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => ProductVersionToFeatureMapper.GetCurrentVersionFeatureId((ProductMajorVersion)99));
        }
    }
}
