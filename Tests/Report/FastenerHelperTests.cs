using System.Linq;
using PrideZa.Connections.Report.Helpers;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Report
{
    public class FastenerHelperTests
    {
        private sealed class Properties : IConnectorProperties
        {
            public string BoltAssemblyName { get; set; }
            public double Diameter { get; set; }
            public double BoreHole { get; set; }
            public double ConnectorGrossArea { get; set; }
            public double ConnectorTensileArea { get; set; }
            public double DiagonalHeadDiameter { get; set; }
            public double HeadThickness { get; set; }
            public double WasherThickness { get; set; }
            public double WasherDiameter { get; set; }
            public bool WasherAtHeat { get; set; }
            public bool WasherAtNut { get; set; }
            public double HeadDiameter { get; set; }
            public double NutThickness { get; set; }
            public double NutDiameter { get; set; }
            public string GradeName { get; set; }
            public double fu { get; set; }
            public double fy { get; set; }
        }

        private sealed class Bolt : IConnector
        {
            public IConnectorProperties Properties { get; set; }
            public System.Windows.Point PositionInGrid { get; set; }
            public double Length { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
        }

        private static Bolt Of(string name, double diameter, double fu) =>
            new Bolt { Properties = new Properties { BoltAssemblyName = name, Diameter = diameter, ConnectorGrossArea = 3.14159 * diameter * diameter / 4, fu = fu } };

        // the report's material table counts bolts alike in gross area, diameter and fu, in order of
        // first appearance, under the first one's name
        [Fact]
        public void BoltsAreCountedByAreaDiameterAndStrength()
        {
            var bolts = new[] { Of("M16 8.8", 16, 800), Of("M20 8.8", 20, 800), Of("M16 8.8 zinc", 16, 800), Of("M16 10.9", 16, 1000) };

            var rows = FastenerHelper.GetFasteners(bolts).Select(f => (f.Name, Count: f.Id)).ToList();

            Assert.Equal(new[] { ("M16 8.8", 2), ("M20 8.8", 1), ("M16 10.9", 1) }, rows);
        }
    }
}
