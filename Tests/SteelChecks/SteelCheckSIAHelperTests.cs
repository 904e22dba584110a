using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using SyneLin.Service.Steel.Calculations.SIA2632003;
using Xunit;

namespace Tests.SteelChecks
{
    public class SteelCheckSIAHelperTests
    {
        private sealed class SiaSteel : IMatSteelSIA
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
            public void Modify() { }
        }

        private static CrossSection Css(CrossSectionType type, IRegion2D geometry, IMaterial material)
        {
            var css = new CrossSection(1, "CSS") { CrossSectionType = type };
            css.Components.Items.Add(new CssComponent(geometry, material));
            return css;
        }

        // the SIA 263 checks take a plate only of SIA steel, a U type only of the four known
        // shapes (by its first part), the listed rolled and welded types, and nothing else (PaU2)
        [Fact]
        public void SiaChecksTakeOnlyTheSectionsTheyCanHandle()
        {
            var plate = new Rectangle2D(0.2, 0.02, true);
            Assert.True(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.Plate, plate, new SiaSteel())));
            Assert.False(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.Plate, plate, null)));

            Assert.True(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.U, new CssSteelChannel(), null)));
            Assert.False(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.U, new CssSteelRectangularHollow(), null)));

            Assert.True(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.WI, plate, null)));
            Assert.False(SteelCheckSIAHelper.CompatibleCrossSection(Css(CrossSectionType.PaU2, plate, null)));
        }
    }
}
