using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class AnchorageCompressionViewTests
    {
        private sealed class Editions : ICodeEditionData
        {
            public SteelCodeEdition SteelEdition { get; set; }
            public ConcreteCodeEdition ConcreteEdition { get; set; }
        }

        // a stand-off anchor pushed by 5 kN: the tables of anchors in compression show its force
        // from BoltTensionForce (column F_c), so the chain the factory builds must make it visible
        [Fact]
        public void StandOffAnchorInCompressionShowsItsCompressiveForce()
        {
            var factory = new AnchorageTypeFactory(CodeType.EurocodeCenEn, new Editions { SteelEdition = new SteelCodeEdition("edition", false) });
            var anchor = new BoltCheckResData { BasePlateContactType = BasePlateContactType.Gap, BoltTensionForce = -5000 };

            var shown = factory.GetAnchorageCalculation(anchor).GetViewProperties();

            Assert.Contains(nameof(BoltCheckResData.CompressionResistance), shown);
            Assert.Contains(nameof(BoltCheckResData.BoltTensionForce), shown);
        }
    }
}
