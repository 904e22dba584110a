using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Report
{
    public class WeldAtEdgeTests
    {
        private sealed class Weld : IWeld
        {
            public IWeldable[] ConnectedParts { get; set; }
            public IWeldable[] GetConnectedParts() => ConnectedParts;
            public WeldTypeCode WeldType { get; set; } = WeldTypeCode.Butt;
            public double Size { get; set; }
            public IMaterial Material { get; set; }
            public IMaterial GetMaterial() => Material;
            public WeldGeometry Geometry { get; set; }
            public WeldLinePlacemet Placement { get; set; }
            public object Owner { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
        }

        // a butt weld along the 0.2 m edge of a 30 mm plate, joining it to a 20 mm one; its own line
        // has no length
        private static Weld AtEdge()
        {
            var edgePlate = PlateCostEstimatorTests.Of(1, 0.2, 0.3, 0.030);
            var point = new Point3D(0, 0, 0);
            return new Weld
            {
                Placement = WeldLinePlacemet.AtEdge,
                ConnectedParts = new IWeldable[] { PlateCostEstimatorTests.Of(2, 0.5, 0.5, 0.020), edgePlate },
                Geometry = new WeldGeometry { RelatedPltEdge = edgePlate.Geometry.Outline.Segments[0], Line1 = new PolyLine3D(new[] { new LineSegment3D(point, point) }) },
            };
        }

        // a weld at a plate edge takes the thickness of the plate that edge belongs to, not the thinnest
        [Fact]
        public void EdgeWeldTakesTheThicknessOfThePlateOfItsEdge()
        {
            Assert.Equal(0.030, CostEstimationUtil.GetWeldConnectedPartThickness(AtEdge()));
        }

        // a weld line of no length is measured along its plate edge instead
        [Fact]
        public void BevelWeldWithoutLineIsMeasuredAlongThePlateEdge()
        {
            // 0.6 * 0.030^2 * 0.2 * 7850 = 0.8478 kg; double bevel 0.35 * 0.030^2 * 0.2 * 7850 = 0.49455 kg
            Assert.Equal(0.8478, new ElementWeightService().CalculateBevelWeldWeight(AtEdge(), 0.030), 9);
            Assert.Equal(0.49455, new ElementWeightService().CalculateDoubleBevelWeldWeight(AtEdge(), 0.030), 9);
        }
    }
}
