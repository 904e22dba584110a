using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;
using Xunit;

namespace Tests.DRD
{
    public class FreeLoadForceCalculatorTests
    {
        // a point or segment load the mesh can't place (nonzero status) aborts the call with null,
        // not an empty list of nodal forces
        [Fact]
        public void LoadNotPlacedGivesNoForces()
        {
            IPoint3D p = new Point3D(0, 0, 0), q = new Point3D(1, 0, 0);
            using var calculator = new FreeLoadForceCalculator(new List<IPoint3D> { p, q }, new List<IFemElement3D>(), 0);

            Assert.Null(calculator.GetForces(new FreeLoadForceCalculator.PointValue(p, 1), 0, 1e-5));
            Assert.Null(calculator.GetForces(new FreeLoadForceCalculator.PointPairValue(p, q, 1, 1), 0, 1e-5));
        }
    }
}
