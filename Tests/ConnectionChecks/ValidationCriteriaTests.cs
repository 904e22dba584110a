using System.Collections.Generic;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class ValidationCriteriaTests
    {
        private static IConnectedBeam Beam(double x1, double y1, double x2, double y2) => new ConnectedBeam
        {
            ReferenceLine = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(x1, y1, 0), new Point3D(x2, y2, 0)) }),
        };

        // two members are in one line when both ends of the second lie on the first's line: a
        // parallel member off the line, or one crossing it at its end, is not
        [Fact]
        public void MembersAreInOneLineOnlyWhenBothEndsLieOnIt()
        {
            var first = Beam(0, 0, 1, 0);
            Assert.True(ValidationCriteria.AreMembersInOneLine(first, Beam(2, 0, 3, 0)));
            Assert.True(ValidationCriteria.AreMembersInOneLine(first, Beam(-1, 0, -3, 0)));
            Assert.False(ValidationCriteria.AreMembersInOneLine(first, Beam(2, 0.1, 3, 0.1)));
            Assert.False(ValidationCriteria.AreMembersInOneLine(first, Beam(1, 0, 1, 1)));
        }

        // bolt results are looked for in the first load case only; a missing collection counts as none
        [Fact]
        public void BoltResultsAreTakenFromTheFirstLoadCase()
        {
            var withBolts = new CheckResultsData { Bolts = new Dictionary<int, BoltCheckResData> { { 1, new BoltCheckResData() } } };
            var noBolts = new CheckResultsData { Bolts = new Dictionary<int, BoltCheckResData>() };

            Assert.True(ValidationCriteria.IsAnyBoltResult(new Dictionary<int, CheckResultsData> { { 1, withBolts }, { 2, noBolts } }));
            Assert.False(ValidationCriteria.IsAnyBoltResult(new Dictionary<int, CheckResultsData> { { 1, noBolts }, { 2, withBolts } }));
            Assert.False(ValidationCriteria.IsAnyBoltResult(new Dictionary<int, CheckResultsData> { { 1, new CheckResultsData() } }));
            Assert.False(ValidationCriteria.IsAnyBoltResult(new Dictionary<int, CheckResultsData>()));
            Assert.False(ValidationCriteria.IsExpectedCount(null, 0));
        }
    }
}
