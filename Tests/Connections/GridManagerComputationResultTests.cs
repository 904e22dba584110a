using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using Xunit;

namespace Tests.Connections
{
    public class GridManagerComputationResultTests
    {
        // a point lies on the row line when it is within 0.1 of one of the first CenterPoint.Y pieces of the
        // polyline through Points (here 2: (0,0)-(1,0) and (1,0)-(2,0.5)); the third piece is not counted
        [Fact]
        public void PointOnTheCountedPiecesOfTheRowLineWithinTolerance()
        {
            var result = new GridManagerComputationResult
            {
                Points = new List<IPoint3D> { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(2, 0.5, 0), new Point3D(3, 0.5, 0) },
                CenterPoint = new Point3D(0, 2, 0),
            };

            Assert.True(result.IsPointOnRowLine(new Point3D(0.5, 0.08, 0)));
            Assert.True(result.IsPointOnRowLine(new Point3D(1.5, 0.25, 0)));
            Assert.False(result.IsPointOnRowLine(new Point3D(0.5, 0.2, 0)));
            Assert.False(result.IsPointOnRowLine(new Point3D(2.5, 0.5, 0)));
        }
    }
}
