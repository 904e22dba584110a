using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class SteelCheckENHelperSectionTests
    {
        private sealed class Steel : IMatSteelECEN
        {
            public SyneLin.WsLibCssService.MaterialType GetMaterialType() => default;
            public double RotationMassDensity => 0;
            public void SetIsCustomMaterial(bool isCustomMaterial) { }
            public int Uid { get; private set; }
            public void SetMaterialUid(int uid) { Uid = uid; }
            public void SetAdditionalString(string additionalString) { }
            public void SetMaterialName(string name) { }
            public int Id => 1;
            public string Name => "S235";
            public double E => 210e9;
            public double Poisson => 0.3;
            public double fy => 235e6;
            public double fu => 360e6;
            public double fy40 { get; set; }
            public double fu40 { get; set; }
            public void Modify() { }
        }

        private static CrossSection Css(CrossSection css, IRegion2D geometry, IMaterial material = null)
        {
            css.Components.Items.Add(new CssComponent(geometry, material));
            return css;
        }

        // the thickest plate picks fy (EN 1993-1-1 Table 3.1): a rolled I its thicker of flange and
        // web, a tube its wall, a solid bar its diameter, a flat its short side; a welded I of plates
        // its own plates, not the first plate read as a flat
        [Fact]
        public void GoverningThicknessIsTheThickestPlate()
        {
            Assert.Equal(0.0107, SteelCheckENHelper.GetMaxMaterialThickness(Css(new CrossSection(1, "I"), new CssSteelShapeIrec { Height = 0.3, Width = 0.15, FlangeThickness = 0.0107, WebThickness = 0.0071 })));
            Assert.Equal(0.008, SteelCheckENHelper.GetMaxMaterialThickness(Css(new CrossSection(1, "RHS"), new CssSteelRectangularHollow { Width = 0.2, Depth = 0.1, Thickness = 0.008 })));
            Assert.Equal(0.03, SteelCheckENHelper.GetMaxMaterialThickness(Css(new CrossSection(1, "O"), new ShapeO { Diameter = 0.03 })));
            Assert.Equal(0.02, SteelCheckENHelper.GetMaxMaterialThickness(Css(new CrossSection(1, "FL"), new Rectangle2D(0.1, 0.02, true))));

            var welded = Css(new CrossSectionWeldedI { FlangeThickness = 0.02, WebThickness = 0.012 }, new Rectangle2D(0.3, 0.02, true));
            Assert.Equal(0.02, SteelCheckENHelper.GetMaxMaterialThickness(welded));
        }

        // one-component sections pass by shape (I, channel, flat, solid round), not a tube under that
        // type; the component-built type (38) needs EN steel on every component; unknown types fail
        [Fact]
        public void EnChecksTakeOnlyTheSectionsTheyCanHandle()
        {
            Assert.True(SteelCheckENHelper.CompatibleCrossSection(Css(new CrossSection(1, "I"), new CssSteelShapeIrec())));
            Assert.True(SteelCheckENHelper.CompatibleCrossSection(Css(new CrossSection(1, "O"), new ShapeO { Diameter = 0.03 })));
            Assert.False(SteelCheckENHelper.CompatibleCrossSection(Css(new CrossSection(1, "CHS"), new CssSteelCircularHollow { Radius = 0.05, Thickness = 0.005 })));

            var plates = new CrossSection(1, "P") { CrossSectionType = (CrossSectionType)38 };
            Css(plates, new Rectangle2D(0.2, 0.02, true), new Steel());
            Assert.True(SteelCheckENHelper.CompatibleCrossSection(plates));
            Css(plates, new Rectangle2D(0.2, 0.02, true), null);
            Assert.False(SteelCheckENHelper.CompatibleCrossSection(plates));

            Assert.False(SteelCheckENHelper.CompatibleCrossSection(Css(new CrossSection(1, "X") { CrossSectionType = (CrossSectionType)9 }, new Rectangle2D(0.2, 0.02, true))));
        }
    }
}
