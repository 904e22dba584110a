using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using Xunit;

namespace Tests.SteelChecks
{
    public class SteelCheckENHelperTests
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
            public int Modified;
            public int Id => 1;
            public string Name { get; set; }
            public double E => 210e9;
            public double Poisson => 0.3;
            public double fy { get; set; }
            public double fu { get; set; }
            public double fy40 { get; set; }
            public double fu40 { get; set; }
            public void Modify() => Modified++;
        }

        // a material saved without the thick-plate strengths gets those of EN 1993-1-1 Table 3.1 for
        // 40 mm < t <= 80 mm (S355: fy 335 MPa, fu 470 MPa) and is stored once
        [Fact]
        public void OldMaterialGetsThickPlateStrengthsOfItsGrade()
        {
            var s355 = new Steel { Name = "S355", fy = 355e6, fu = 510e6 };
            SteelCheckENHelper.CorrectOldMaterial(s355);

            Assert.Equal(335e6, s355.fy40);
            Assert.Equal(470e6, s355.fu40);
            Assert.Equal(1, s355.Modified);
        }

        // both values already set: left alone and not stored again; the grade is also known spelled
        // with a space (S 235: 215 / 360 MPa); an unknown grade takes its base strengths
        [Fact]
        public void SetMaterialsStayAndUnknownGradesTakeTheirBaseStrengths()
        {
            var set = new Steel { Name = "S355", fy = 355e6, fu = 510e6, fy40 = 300e6, fu40 = 400e6 };
            SteelCheckENHelper.CorrectOldMaterial(set);
            Assert.Equal(300e6, set.fy40);
            Assert.Equal(400e6, set.fu40);
            Assert.Equal(0, set.Modified);

            var spaced = new Steel { Name = "S 235", fy = 235e6, fu = 360e6, fy40 = 235e6 };
            SteelCheckENHelper.CorrectOldMaterial(spaced);
            Assert.Equal(215e6, spaced.fy40);
            Assert.Equal(360e6, spaced.fu40);

            var unknown = new Steel { Name = "Grade 50", fy = 345e6, fu = 450e6 };
            SteelCheckENHelper.CorrectOldMaterial(unknown);
            Assert.Equal(345e6, unknown.fy40);
            Assert.Equal(450e6, unknown.fu40);
            Assert.Equal(1, unknown.Modified);
        }
    }
}
