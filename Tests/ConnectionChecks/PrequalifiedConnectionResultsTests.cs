using System.Linq;
using ConModeler.Properties;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class PrequalifiedConnectionResultsTests
    {
        private static PrequalifiedConnectionResults Batch(bool weldsOk, bool outlineOk, bool continuityOk)
        {
            var batch = new PrequalifiedConnectionResults();
            batch.AddCheck(new ProtectedBeamWelds { IsRequirementFulfilled = weldsOk, ItemName = "B1" })
                 .AddCheck(new ProtectedBeamOutline { IsRequirementFulfilled = outlineOk, ItemName = "B1" })
                 .AddCheck(new ContinuityPlatesShallBeProvided { IsRequirementFulfilled = continuityOk, ItemName = "C1" })
                 .AddCheck(new UnknownFailure());
            return batch;
        }

        // the protected-zone checks of a batch collapse into one passed row when none failed, else only
        // the failed ones stay; the batch's other limit checks follow, its input checks are not taken
        [Fact]
        public void ProtectedZoneChecksMergeIntoOneGroupRow()
        {
            var beam = new ConnectedBeam { Name = "B1" };
            string zone = Resources.ProtectedZone.ToLower();

            var passed = new PrequalifiedConnectionResults();
            passed.CreateGroupCheckAndAddToResults(Batch(true, true, false), beam, "ANSI/AISC 341-16", "D1.1", zone);

            var rows = passed.LimitChecks.ToList();
            Assert.Equal(2, rows.Count);
            var group = Assert.IsType<AllChecksMergedIntoGroupCheckAreOK>(rows[0]);
            Assert.True(group.CheckStatus);
            Assert.Equal(("B1", Resources.FreeFromOtherEquipment, "D1.1"), (group.ItemName, group.Requirement, group.Reference.Chapter));
            Assert.IsType<ContinuityPlatesShallBeProvided>(rows[1]);
            Assert.Empty(passed.InputChecks);
            Assert.IsType<ContinuityPlatesShallBeProvided>(Assert.Single(passed.FailedChecks));

            var failed = new PrequalifiedConnectionResults();
            failed.CreateGroupCheckAndAddToResults(Batch(true, false, true), beam, "ANSI/AISC 341-16", "D1.1", zone);
            Assert.Equal(new[] { typeof(ProtectedBeamOutline), typeof(ContinuityPlatesShallBeProvided) }, failed.LimitChecks.Select(c => c.GetType()));

            // another specification names the group's requirement as geometry
            Assert.Equal(Resources.Geometry, new AllChecksMergedIntoGroupCheckAreOK(Resources.ProtectedZone + "x").Requirement);
        }
    }
}
