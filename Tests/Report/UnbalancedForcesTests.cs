using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Tests.ConnectionChecks;
using ConnectedBeam = Tests.ConnectionChecks.ConnectedBeam;
using Xunit;

namespace Tests.Report
{
    public class UnbalancedForcesTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        // each load effect of an equilibrium check gets one row: its members' end forces turned into the
        // connection's axes, signed by begin or end and moved to the node, summed. A tie running through
        // the node balances (LC2 is all zero); a bent member with its forces at a position off the node
        // leaves the sum of the forces and of their moments about the node (the table itself needs the
        // WPF converters, so the rows are read)
        [Fact]
        public void EachLoadEffectGetsItsNodeBalance()
        {
            var model = new ConnectionModel();
            // B1 leaves the node along +X, B3 arrives from -X (its x axis points at the node), B2 leaves
            // along +Y with its y axis along -X, forces given 0.5 into the member
            model.AddBeamSegment(1, new ConnectedBeam { OperationId = 1, Name = "B1", LCS = new Matrix44(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)) });
            model.AddBeamSegment(2, new ConnectedBeam { OperationId = 2, Name = "B2", LCS = new Matrix44(new Point3D(0, 0, 0), new Vector3D(0, 1, 0), new Vector3D(-1, 0, 0)), ForcesIn = ForcesIn.Position, ForcesAbsPosition = 0.5 });
            model.AddBeamSegment(3, new ConnectedBeam { OperationId = 3, Name = "B3", LCS = new Matrix44(new Point3D(-1, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)) });
            var forces = new Dictionary<int, InternalForcesData>
            {
                [10] = new InternalForcesData { BeamId = 1, IsBegin = true, N = 10, Vz = 2, My = 3 },
                [11] = new InternalForcesData { BeamId = 2, IsBegin = false, N = 4, Vy = 1, Mx = 5 },
                [12] = new InternalForcesData { BeamId = 1, IsBegin = true, N = 5, My = 7 },
                [13] = new InternalForcesData { BeamId = 3, IsBegin = false, N = 5, My = 7 },
            };
            var loads = new Dictionary<int, LoadEffectData>
            {
                [1] = new LoadEffectData { Name = "LC1", InternalForces = { 10, 11 } },
                [2] = new LoadEffectData { Name = "LC2", InternalForces = { 12, 13 } },
            };
            var section = new UnbalancedForces(CultureInfo.InvariantCulture, loads, forces, new Dictionary<int, BeamData>(), model,
                ConnectionHeaderData.AnalysisCheckType.EquilibriumCheck, true, new Texts());

            var rows = ((IEnumerable)typeof(UnbalancedForces).GetMethod("GetUnbalancedForces", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(section, null)).Cast<object>()
                .Select(r => ((string)r.GetType().GetProperty("Name").GetValue(r), (InternalForcesData)r.GetType().GetProperty("Forces").GetValue(r)))
                .Select(r => (r.Item1, new[] { r.Item2.N, r.Item2.Vy, r.Item2.Vz, r.Item2.Mx, r.Item2.My, r.Item2.Mz }.Select(v => System.Math.Round(v, 9) + 0.0).ToArray()))
                .ToList();

            // LC1: B1 (10, 0, 2), M (0, 3, 0); B2 at its end -(4 * (0,1,0) + 1 * (-1,0,0)) = (1, -4, 0),
            // M -(5 * (0,1,0)) plus (0, -0.5, 0) x (1, -4, 0) = (0, 0, 0.5)
            Assert.Equal(new[] { "LC1", "LC2" }, rows.Select(r => r.Item1));
            Assert.Equal(new[] { 11.0, -4, 2, 0, -2, 0.5 }, rows[0].Item2);
            Assert.Equal(new double[6], rows[1].Item2);
        }
    }
}
