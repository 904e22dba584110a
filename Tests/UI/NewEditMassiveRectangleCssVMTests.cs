using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using Xunit;

namespace Tests.UI
{
    public class NewEditMassiveRectangleCssVMTests
    {
        private static CrossSection Section(string name, IRegion2D geometry)
        {
            var css = new CrossSection(1, name);
            css.Components.Items.Add(new CssComponent(geometry, null));
            return css;
        }

        // opening a rectangle loads its sides and, for an unnamed section, names it
        // Rect(width mm, height mm) (+0.1 before truncation so 0.2999999 m gives 300); a given name
        // is kept and a non-rectangle leaves the sides alone
        [Fact]
        public void OpeningARectangleLoadsSidesAndGeneratesTheName()
        {
            var vm = new NewEditMassiveRectangleCssVM(null, null, Section("", new Rectangle2D(0.2999999, 0.5, true)), null);
            Assert.Equal(0.2999999, vm.Width);
            Assert.Equal(0.5, vm.Height);
            Assert.Equal("Rect(300,500)", vm.CrossSectionName);

            var named = new NewEditMassiveRectangleCssVM(null, null, Section("Beam A", new Rectangle2D(0.2, 0.4, true)), null);
            Assert.Equal("Beam A", named.CrossSectionName);
            Assert.Equal(0.4, named.Height);

            named.OriginalCss = Section("", new Region2D());
            Assert.Equal(0.2, named.Width);
            Assert.Equal("", named.CrossSectionName);
        }

        // an unnamed T section is named T(width, height, flange, web) in mm, flange and web
        // thickness taken from the shape's top flange and wall
        [Fact]
        public void OpeningATSectionNamesItByItsFourDimensions()
        {
            var vm = new NewEditMassiveTCssVM(null, null, Section("", new ShapeT(0.3, 0.6, 0.02, 0.012)), null);

            Assert.Equal(0.02, vm.FlangeThickness);
            Assert.Equal(0.012, vm.WebThickness);
            Assert.Equal("T(300,600,20,12)", vm.CrossSectionName);
        }
    }
}
