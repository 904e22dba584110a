using System.Linq;
using PrideZa.CssData.Shapes;
using PrideZa.LibItemsInProjectEditor.Resources;
using PrideZa.PropertyGrid.Builder;
using Xunit;

namespace Tests.UI
{
    public class ShapeThinWalledOmegaResourceTests
    {
        // the top flange must be wider than twice the thickness plus twice the radius (a warning,
        // not an error); the other lengths must be at least 1 mm (errors)
        [Fact]
        public void TopFlangeWarnsBelowTwiceThicknessAndRadius()
        {
            var builder = new PGBuilder<ShapeThinWalledOmega>();
            new ShapeThinWalledOmegaResource().Setup(builder);
            var flange = builder.Properties.Single(p => p.Path.EndsWith("TopFlangeWidth"));
            var thickness = builder.Properties.Single(p => p.Path.EndsWith("Thickness"));
            var shape = new ShapeThinWalledOmega { Height = 0.1, Width = 0.05, Thickness = 0.002, Radius = 0.003, TopFlangeWidth = 0.009 };

            var narrow = flange.Validate(shape).ToList();
            Assert.Single(narrow);
            Assert.False(narrow[0].IsError);
            Assert.Empty(flange.Validate(shape with { TopFlangeWidth = 0.011 }));

            Assert.Empty(thickness.Validate(shape));
            Assert.True(thickness.Validate(shape with { Thickness = 0.0005 }).Single().IsError);
        }

        // the rectangular hollow shape checks its height like its width: at least 1 mm (an error)
        [Fact]
        public void RectangularHollowHeightMustBeAtLeastOneMillimetre()
        {
            var builder = new PGBuilder<ShapeThinWalledRectangularHollow>();
            new ShapeThinWalledRectangularHollowResource().Setup(builder);
            var height = builder.Properties.Single(p => p.Path.EndsWith("Height"));
            var shape = new ShapeThinWalledRectangularHollow { Height = 0.2, Width = 0.1, Thickness = 0.004, InnerRadius = 0.004 };

            Assert.Empty(height.Validate(shape));
            Assert.True(height.Validate(shape with { Height = 0 }).Single().IsError);
        }
    }
}
