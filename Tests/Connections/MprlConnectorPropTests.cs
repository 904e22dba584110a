using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.HKG;
using SyneLin.Connections.Wrapper;
using SyneLin.MprlModel.DataContract;
using Xunit;

namespace Tests.Connections
{
    public class MprlConnectorPropTests
    {
        private class Material : IMaterial
        {
            public SyneLin.WsLibCssService.MaterialType GetMaterialType() => default;
            public double RotationMassDensity => 0;
            public void SetIsCustomMaterial(bool isCustomMaterial) { }
            public int Uid { get; private set; }
            public void SetMaterialUid(int uid) { Uid = uid; }
            public void SetAdditionalString(string additionalString) { }
            public void SetMaterialName(string name) { }
            public int Id => 1;
            public string Name { get; set; }
            public double E => 210e9;
            public double Poisson => 0.3;
            public void Modify() { }
        }

        private class Grade : Material, IMatBoltGrade
        {
            public double fu { get; set; }
            public double fy { get; set; }
        }

        private sealed class GradeHKG : Grade, IMatBoltGradeHKG
        {
            public double Pt { get; set; }
            public double Ps { get; set; }
            public double Pbb { get; set; }
        }

        private sealed class Assembly : IBoltAssembly
        {
            public string Name => "M20 8.8";
            public IMaterial Metric { get; set; }
            public double Diameter => 0.020;
            public double GrossArea => 314e-6;
            public double TensileArea => 245e-6;
            public double Contact => 0.030;
            public double HeadDiameter => 0.033;
            public double HeadThickness => 0.013;
            public double BoreHole => 0.022;
            public double WasherThickness => 0.004;
            public bool WasherUnderHeat => true;
            public bool WasherUnderNut => true;
            public double NutThickness => 0.016;
            public bool Preloaded => false;
            public IList<PropertyDescriptor> CustomProperties => null;
        }

        // connector properties come only from an assembly with a bolt grade: none, no grade or a grade that is not
        // a bolt grade is refused; the grade's name and strength are read from the grade
        [Fact]
        public void ConnectorNeedsAnAssemblyWithABoltGrade()
        {
            Assert.Throws<ArgumentNullException>(() => new MprlConnectorProp(null));
            Assert.Throws<ArgumentNullException>(() => new MprlConnectorProp(new Assembly { Metric = null }));
            Assert.Throws<ArgumentNullException>(() => new MprlConnectorProp(new Assembly { Metric = new Material { Name = "S355" } }));

            var prop = new MprlConnectorProp(new Assembly { Metric = new Grade { Name = "8.8", fu = 800e6 } });
            Assert.Equal("8.8", prop.GradeName);
            Assert.Equal(800e6, prop.fu);
            Assert.Throws<NotSupportedException>(() => prop.Diameter = 0.024);
        }

        // the Hong Kong variant takes only an HKG bolt grade and reads its proof strengths from it
        [Fact]
        public void HkgConnectorNeedsAnHkgGradeAndReadsItsProofStrengths()
        {
            Assert.Throws<ArgumentNullException>(() => new MprlConnectorPropHKG(new Assembly { Metric = new Grade { Name = "8.8" } }));

            var prop = new MprlConnectorPropHKG(new Assembly { Metric = new GradeHKG { Name = "8.8", Pt = 560e6, Ps = 375e6, Pbb = 1000e6 } });
            Assert.Equal(560e6, prop.ProofTension);
            Assert.Equal(375e6, prop.ProofShear);
            Assert.Equal(1000e6, prop.ProofBearing);
        }
    }
}
