using System;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.LibItemsInProjectEditor;
using Xunit;

namespace Tests.UI
{
    public class CrossSectionExtensionsTests
    {
        private static CrossSection Rectangle()
        {
            var css = new CrossSection(1, "R");
            css.Components.Items.Add(new CssComponent(new Rectangle2D(0.3, 0.5, true), null));
            return css;
        }

        // a section derived from a parent or taken from a library table can't be saved to the
        // library; a standalone plate section converts to a shape with no subshape and can
        [Fact]
        public void OnlyStandaloneSectionsCanBeSaved()
        {
            Assert.True(Rectangle().IsSaveEnabled());

            var derived = Rectangle();
            derived.ParentRef = Rectangle();
            Assert.False(derived.IsSaveEnabled());

            var fromTable = Rectangle();
            fromTable.MprlTableID = Guid.NewGuid();
            Assert.False(fromTable.IsSaveEnabled());
        }
    }
}
