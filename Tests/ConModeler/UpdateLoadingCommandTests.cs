using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConModeler
{
    public class UpdateLoadingCommandTests
    {
        private static ConnectionModel Model()
        {
            var model = new ConnectionModel();
            model.Beams[1] = new PlateCostEstimatorsWrapperTests.Member { OperationId = 101 };
            model.Beams[2] = new PlateCostEstimatorsWrapperTests.Member { OperationId = 102 };
            return model;
        }

        private static InternalForceOnSegmentData Force(int segment, int position, double n) =>
            new InternalForceOnSegmentData { BeamSegmentId = segment, Position = position, N = n, Qy = n + 1, Qz = n + 2, Mx = n + 3, My = n + 4, Mz = n + 5 };

        private static UpdateLoadingCmdParam Run(params CalcCaseData[] cases)
        {
            var param = new UpdateLoadingCmdParam { Data = new ConnectionDataContract(), DataRecords = new List<WsDataRecord>(), ConnectionModel = Model(), LoadCases = cases.ToList() };
            new UpdateLoadingCommand().Execute(param);
            return param;
        }

        // each load case becomes a load listing its own force sets, each force set on the member's
        // operation id, begin at position 0, Qy/Qz as Vy/Vz; an unnamed case is named by its id;
        // every load and force set is recorded for the update
        [Fact]
        public void LoadCasesBecomeLoadsWithTheirOwnForces()
        {
            var run = Run(
                new CalcCaseData { Id = 10, Name = "", Purpose = ePurpose.DESIGN, ForcesOnSegments = { Force(1, 0, 1000), Force(2, 1, 2000) } },
                new CalcCaseData { Id = 20, Name = "Wind", ForcesOnSegments = { Force(2, 0, 3000) } });
            var data = run.Data;

            Assert.Equal("10", data.Loads[10].Name);
            Assert.Equal(ePurpose.DESIGN, data.Loads[10].Purpose);
            Assert.Equal("Wind", data.Loads[20].Name);
            Assert.Equal(new[] { 1, 2 }, data.Loads[10].InternalForces);
            Assert.Equal(new[] { 3 }, data.Loads[20].InternalForces);
            Assert.Equal(3, data.Forces.Count);

            var first = data.Forces[1];
            Assert.Equal((101, 10, true), (first.BeamId, first.LoadId, first.IsBegin));
            Assert.Equal((1000.0, 1001.0, 1002.0, 1003.0, 1004.0, 1005.0), (first.N, first.Vy, first.Vz, first.Mx, first.My, first.Mz));
            Assert.Equal((102, 10, false), (data.Forces[2].BeamId, data.Forces[2].LoadId, data.Forces[2].IsBegin));
            Assert.Equal((102, 20, 3000.0), (data.Forces[3].BeamId, data.Forces[3].LoadId, data.Forces[3].N));

            Assert.Equal(new[] { "cnLoads", "cnIForces", "cnIForces", "cnLoads", "cnIForces" }, run.DataRecords.Select(r => r.Type));
            Assert.All(run.DataRecords, r => Assert.Equal(WsDataRecordAction.rdeUpdateOrInsert, r.Action));
        }

        // the n-th percentage set of a case takes the id of the case's n-th force set; a force on a
        // member the connection lacks stops the update
        [Fact]
        public void PercentagesShareTheIdsOfTheirCaseAndUnknownMembersThrow()
        {
            var data = Run(
                new CalcCaseData { Id = 1, ForcesOnSegments = { Force(1, 0, 10), Force(2, 0, 20) }, ForcesPercentageOnSegments = new List<InternalForceOnSegmentData> { Force(1, 0, 0.1), Force(2, 0, 0.2) } },
                new CalcCaseData { Id = 2, ForcesOnSegments = { Force(1, 0, 30) }, ForcesPercentageOnSegments = new List<InternalForceOnSegmentData> { Force(1, 0, 0.3) } }).Data;

            Assert.Equal(new[] { 1, 2, 3 }, data.ForcesPercentage.Keys.OrderBy(k => k));
            Assert.Equal((0.2, 1), (data.ForcesPercentage[2].N, data.ForcesPercentage[2].LoadId));
            Assert.Equal((0.3, 2, 30.0), (data.ForcesPercentage[3].N, data.ForcesPercentage[3].LoadId, data.Forces[3].N));
            Assert.Equal(new[] { 3 }, data.Loads[2].InternalForces);

            var ex = Assert.Throws<Exception>(() => Run(new CalcCaseData { Id = 1, ForcesOnSegments = { Force(9, 0, 10) } }));
            Assert.Contains("9", ex.Message);
        }
    }
}
