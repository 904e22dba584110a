using CI.Geometry3D;
using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using Xunit;

namespace Tests.Connections
{
    public class RowColGridPointTests
    {
        // swapping column and row exchanges the indices and the in-plane (X, Y) places of the point and its
        // base line point; each keeps its own Z
        [Fact]
        public void SwapExchangesIndicesAndInPlanePositions()
        {
            var p = new RowColGridPoint { Col = 2, Row = 5, Point = new Point3D(1, 2, 3), BaseLine = new Point3D(10, 20, 30) };

            p.SwapColRow();

            Assert.Equal((5, 2), (p.Col, p.Row));
            Assert.Equal((10.0, 20.0, 3.0), (p.Point.X, p.Point.Y, p.Point.Z));
            Assert.Equal((1.0, 2.0, 30.0), (p.BaseLine.X, p.BaseLine.Y, p.BaseLine.Z));
        }

        // the coefficient variant allows a point with no base line: only the indices swap
        [Fact]
        public void CoefficientSwapWithoutBaseLineSwapsOnlyIndices()
        {
            var p = new RowColGridPoint { Col = 2, Row = 5, Point = new Point3D(1, 2, 3) };

            p.SwapColRowForCoeffCalc();

            Assert.Equal((5, 2), (p.Col, p.Row));
            Assert.Equal((1.0, 2.0, 3.0), (p.Point.X, p.Point.Y, p.Point.Z));
            Assert.Null(p.BaseLine);
        }
    }
}
