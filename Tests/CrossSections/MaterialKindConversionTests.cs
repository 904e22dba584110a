using System;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.CrossSections
{
    public class MaterialKindConversionTests
    {
        // a shape's material slot and the library's material kind map one to one both ways for
        // steel, concrete, weld and timber; slots and kinds without a partner are refused
        [Fact]
        public void MaterialKindsMapBothWaysAndKindsWithoutAPartnerAreRefused()
        {
            foreach (var slot in new[] { MaterialSlotType.Steel, MaterialSlotType.Concrete, MaterialSlotType.Weld, MaterialSlotType.Timber })
                Assert.Equal(slot, slot.ToMaterialType().ToMaterialSlotType());
            Assert.Equal(MaterialType.Timber, MaterialSlotType.Timber.ToMaterialType());
            Assert.Equal(MaterialSlotType.Weld, MaterialType.Weld.ToMaterialSlotType());

            Assert.Throws<NotSupportedException>(() => MaterialSlotType.Bolt.ToMaterialType());
            Assert.Throws<NotSupportedException>(() => MaterialSlotType.Welding.ToMaterialType());
            Assert.Throws<NotSupportedException>(() => MaterialType.None.ToMaterialSlotType());
        }
    }
}
