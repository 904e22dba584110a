using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class AnchorageTypeFactoryTests
    {
        private sealed class Editions : ICodeEditionData
        {
            public SteelCodeEdition SteelEdition { get; set; }
            public ConcreteCodeEdition ConcreteEdition { get; set; }
        }

        private static AnchorageTypeFactory Factory(CodeType code, bool asd = false, ConcreteCodeEdition concrete = ConcreteCodeEdition.Aci_318_19) =>
            new AnchorageTypeFactory(code, new Editions { SteelEdition = new SteelCodeEdition("edition", asd), ConcreteEdition = concrete });

        // one unity-check variant is chosen for mortar by the code and its editions
        [Fact]
        public void MortarAnchorsGetOneUnityCheckVariantByCodeAndEdition()
        {
            var anchor = new BoltCheckResData { BasePlateContactType = BasePlateContactType.Mortar };
            var en = Factory(CodeType.EurocodeCenEn);
            Assert.True(en.CalculateUnityChecksForMortarAnchorsExtended(anchor));
            Assert.False(en.CalculateUnityChecksForMortarAnchors(anchor));
            var csa = Factory(CodeType.CsaAisc);
            Assert.True(csa.CalculateUnityChecksForMortarAnchorsSNIP(anchor));
            Assert.False(csa.CalculateUnityChecksForMortarAnchors(anchor));
            Assert.True(Factory(CodeType.Aisc).CalculateUnityChecksForMortarAnchors(anchor));
            var aci25 = Factory(CodeType.Aisc, concrete: ConcreteCodeEdition.Aci_318_25);
            Assert.True(aci25.CalculateUnityChecksForMortarAnchorsExtended(anchor));
            Assert.False(aci25.CalculateUnityChecksForMortarAnchors(anchor));
            Assert.False(Factory(CodeType.Aisc, asd: true).CalculateUnityChecksForMortarAnchors(anchor));
        }

        // a force under 100 in size rounds to zero and counts as tension and compression at once
        [Fact]
        public void SmallForceOnAGapPlateGetsBothStandOffChecks()
        {
            var factory = Factory(CodeType.Aisc);
            var small = new BoltCheckResData { BasePlateContactType = BasePlateContactType.Gap, BoltTensionForce = 40 };
            Assert.True(factory.CalculateUnityChecksForStandOffAnchorsInTension(small));
            Assert.True(factory.CalculateUnityChecksForStandOffAnchorsInCompression(small));
            var pulled = new BoltCheckResData { BasePlateContactType = BasePlateContactType.Gap, BoltTensionForce = 500 };
            Assert.True(factory.CalculateUnityChecksForStandOffAnchorsInTension(pulled));
            Assert.False(factory.CalculateUnityChecksForStandOffAnchorsInCompression(pulled));
        }
    }
}
