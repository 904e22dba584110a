using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Report
{
    public class LoadsBaseMemberActivityTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        private sealed class Rows : LoadsBase
        {
            public Rows(IDictionary<int, LoadEffectData> loads, IDictionary<int, InternalForcesData> forces, IDictionary<int, BeamData> beams)
                : base(loads, forces, beams, new ConnectionModel(), ConnectionHeaderData.AnalysisCheckType.eStress, false, new Texts()) { }

            public IList<string> Get() => GetLoadEffects().Select(r => r.BeamAndPosition).ToList();
        }

        // a member's data made without the flag is active (callers only ever set Deactive), so a force on
        // it that the model lacks is listed flagged; only a member set Deactive drops its force
        [Fact]
        public void ForceOnMemberNotDeactivatedIsListed()
        {
            var forces = new Dictionary<int, InternalForcesData>
            {
                [10] = new InternalForcesData { BeamId = 1, IsBegin = true },
                [11] = new InternalForcesData { BeamId = 2, IsBegin = true },
            };
            var loads = new Dictionary<int, LoadEffectData>
            {
                [1] = new LoadEffectData { Name = "LC1", Purpose = ePurpose.STANDARD, InternalForces = { 10, 11 } },
            };
            var beams = new Dictionary<int, BeamData>
            {
                [1] = new BeamData { Id = 1, Name = "M1" },
                [2] = new BeamData { Id = 2, Name = "M2", Deactive = true },
            };

            Assert.Equal(new[] { "=> ERROR <= / BeginCaption" }, new Rows(loads, forces, beams).Get());
        }
    }
}
