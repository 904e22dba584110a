using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.Data;
using SyneLin.Common.Parameters;
using Xunit;

namespace Tests.ConModeler
{
    public class ConnDataTests
    {
        // the copy refills the target's own collections with copies of the source items (what the
        // target held before is gone) and gives a blank header when the source has none
        [Fact]
        public void CopyRefillsTheTargetWithCopiesOfTheItems()
        {
            var from = ConnData.Default;
            from.Id = 7;
            from.Header.Name = "Knee";
            from.Beams[1] = new BeamData { Id = 1, Name = "B1" };
            from.Loads[3] = new LoadEffectData { Id = 3, Name = "LE1", InternalForces = new List<int> { 1 } };
            from.Parameters[2] = new ParameterData { Identifier = "Width", Value = 0.2 };
            var to = ConnData.Default;
            to.Beams[9] = new BeamData { Id = 9, Name = "old" };
            var targetBeams = to.Beams;

            ConnData.Copy(from, to);

            Assert.Equal(7, to.Id);
            Assert.Equal("Knee", to.Header.Name);
            Assert.NotSame(from.Header, to.Header);
            Assert.Same(targetBeams, to.Beams);
            Assert.Equal(new[] { 1 }, to.Beams.Keys);
            Assert.Equal("B1", to.Beams[1].Name);
            Assert.NotSame(from.Beams[1], to.Beams[1]);
            Assert.Equal("LE1", to.Loads[3].Name);
            Assert.Equal(0.2, to.Parameters[2].Value);
            Assert.NotSame(from.Parameters[2], to.Parameters[2]);

            from.Header = null;
            ConnData.Copy(from, to);
            Assert.Null(to.Header.Name);
        }

        // the cost estimation of the source replaces the one the target held, as a copy
        [Fact]
        public void CopyTakesTheCostEstimation()
        {
            var from = ConnData.Default;
            from.CostEstimationResults.TotalEstimatedCost = 12.5;
            from.CostEstimationResults.BoltCosts.Add(new CostEstimationItemBolt { UniqueId = 3, Cost = 2.0 });
            var to = ConnData.Default;
            to.CostEstimationResults.TotalEstimatedCost = 99.0;

            ConnData.Copy(from, to);

            Assert.Equal(12.5, to.CostEstimationResults.TotalEstimatedCost);
            Assert.Equal(2.0, Assert.Single(to.CostEstimationResults.BoltCosts).Cost);
            Assert.NotSame(from.CostEstimationResults, to.CostEstimationResults);
        }
    }
}
