using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ViewModels;
using Xunit;

namespace Tests.Launcher
{
    public class ProMoEqualityComparerTests
    {
        // a set keyed by the comparer holds one entry a product/module pair
        [Fact]
        public void SetWithTheComparerKeepsOneEntryAPair()
        {
            var set = new HashSet<ProMo>(new ProMoEqualityComparer())
            {
                new ProMo(Product.Steel, Module.Connection),
                new ProMo(Product.Steel, Module.Connection),
                new ProMo(Product.Concrete, Module.Connection),
                new ProMo(Product.Steel, Module.Member),
            };

            Assert.Equal(3, set.Count);
            Assert.Contains(new ProMo(Product.Steel, Module.Connection), set);
            Assert.DoesNotContain(new ProMo(Product.Concrete, Module.Member), set);
        }

        // equal only when both the product and the module match
        [Fact]
        public void EqualsNeedsBothProductAndModule()
        {
            var comparer = new ProMoEqualityComparer();
            var steelConnection = new ProMo(Product.Steel, Module.Connection);

            Assert.True(comparer.Equals(steelConnection, new ProMo(Product.Steel, Module.Connection)));
            Assert.False(comparer.Equals(steelConnection, new ProMo(Product.Concrete, Module.Connection)));
            Assert.False(comparer.Equals(steelConnection, new ProMo(Product.Steel, Module.Member)));
            Assert.False(comparer.Equals(steelConnection, new ProMo(Product.Bim, Module.Bim)));
        }

        // product in the low bits, module 16 bits up: Steel (2) | Connection (1) << 16 = 65538,
        // Bim (3) | InstallLink (21) << 16 = 1376259; every pair hashes apart
        [Fact]
        public void HashPutsProductLowAndModuleHighSoPairsHashApart()
        {
            var comparer = new ProMoEqualityComparer();

            Assert.Equal(65538, comparer.GetHashCode(new ProMo(Product.Steel, Module.Connection)));
            Assert.Equal(1376259, comparer.GetHashCode(new ProMo(Product.Bim, Module.InstallLink)));

            var pairs = (from Product product in Enum.GetValues(typeof(Product))
                         from Module module in Enum.GetValues(typeof(Module))
                         select new ProMo(product, module)).ToList();
            Assert.Equal(4 * 22, pairs.Count);
            Assert.Equal(pairs.Count, pairs.Select(comparer.GetHashCode).Distinct().Count());
        }
    }
}
