using System.Linq;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject.Builder;
using Xunit;

namespace Tests.Concrete
{
    // the comparers that merge check combinations giving the same internal forces,
    // "regardless of the combination they came from" (equality of the forces decides)
    public class CheckCombiInternalForcesComparerTests
    {
        [Fact]
        public void CombinationsWithEqualForcesMerge()
        {
            var forces1D = new[]
            {
                new CheckCombiInternalForces1D(new InternalForce(-10, 1, 2, 0, 5, 3)),
                new CheckCombiInternalForces1D(new InternalForce(-10, 1, 2, 0, 5, 3)),
                new CheckCombiInternalForces1D(new InternalForce(-10, 1, 2, 0, 5, 4)),
            };
            Assert.Equal(2, forces1D.Distinct(new CheckCombiInternalForces1DComparer()).Count());

            var simple = new[]
            {
                new SimpleCheckCombiInternalForces1D(new InternalForce(0, 0, 7, 0, 0, 0)),
                new SimpleCheckCombiInternalForces1D(new InternalForce(0, 0, 7, 0, 0, 0)),
            };
            Assert.Single(simple.Distinct(new SimpleCheckCombiInternalForces1DComparer()));

            var forces2D = new[]
            {
                new CheckCombiInternalForces2D(null, new InternalForceMember2D { Qx = 1.5, Qy = -2 }),
                new CheckCombiInternalForces2D(null, new InternalForceMember2D { Qx = 1.5, Qy = -2 }),
                new CheckCombiInternalForces2D(null, new InternalForceMember2D { Qx = -2, Qy = 1.5 }),
            };
            Assert.Equal(2, forces2D.Distinct(new CheckCombiInternalForces2DComparer()).Count());
        }
    }
}
