using System;
using CI.Common;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Service.Steel.Calculations.SIA2632003;
using Xunit;

namespace Tests.DataModel
{
    public class SIA2632003ShearCheckTests
    {
        private sealed class Steel : IMaterial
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
            public void Modify() { }
        }

        // SIA 263 RHS 200 x 605 x 5, fy 235, gammaM1 1.05: tau_y = 235 / sqrt 3 = 135.68 MPa;
        // walls (b - t) / t = 39 and (h - t) / t = 120 against sqrt(4 E / fy) = 59.8: only the
        // deep walls buckle: k = 5.34 + 4 / 9 = 5.784, tau_cr = 0.9 E k / 120^2 = 75.92 MPa
        // (< 0.8 tau_y = 108.5), tau_R = 75.92 + sqrt 3 (135.68 - 75.92) / (2 sqrt 10) = 92.29 MPa
        [Fact]
        public void SlenderWallsGetBucklingReducedResistance()
        {
            var css = new CrossSection(1, "RHS") { CrossSectionType = CrossSectionType.Ther };
            css.Components.Items.Add(new CssComponent(new CssSteelRectangularHollow { Width = 0.2, Depth = 0.605, Thickness = 0.005 }, new Steel()));
            var c = new SIA2632003ShearCheck();
            c.DoCheck(new SIA263CheckInputData { fy = 235e6, GammaM1 = 1.05 }, css, new InternalForce(0, 0, 100e3, 0, 0, 0));

            Assert.False(c.ShearBucklingOccuresY);
            Assert.True(c.ShearBucklingOccuresZ);
            Assert.Equal(c.Avy * 135.6773 / 1.05, c.VRdy / 1e6, 6);
            Assert.Equal(92.2858, c.TauRZ / 1e6, 4);
            Assert.Equal(c.Avz * c.TauRZ / 1.05, c.VRdz, 3);
            Assert.Equal(100e3 / c.VRdz, c.UCz, 9);
            Assert.Equal(-1, c.UCy);
        }
    }
}
