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
    public class LoadsBaseTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        // the rows the load effects section lists (its table needs WPF converters, so the rows are read here)
        private sealed class Rows : LoadsBase
        {
            public Rows(IDictionary<int, LoadEffectData> loads, IDictionary<int, InternalForcesData> forces, ConnectionHeaderData.AnalysisCheckType check)
                : base(loads, forces, new Dictionary<int, BeamData>(), new ConnectionModel(), check, false, new Texts()) { }

            public IList<(string Name, string Beam)> Get() => GetLoadEffects().Select(r => (r.Name, r.BeamAndPosition)).ToList();
        }

        // each check lists its own loads: capacity design only the design loads, horizontal tying only
        // the tying loads, any other check the standard ones; inactive loads and forces not found are
        // left out; a load is named on its first row only, and a force on a member the model lacks is
        // flagged
        [Fact]
        public void EachCheckListsItsOwnActiveLoads()
        {
            var forces = new Dictionary<int, InternalForcesData>
            {
                [10] = new InternalForcesData { BeamId = 1, IsBegin = true },
                [11] = new InternalForcesData { BeamId = 2, IsBegin = false },
            };
            var loads = new Dictionary<int, LoadEffectData>
            {
                [1] = new LoadEffectData { Name = "LC1", Purpose = ePurpose.STANDARD, InternalForces = { 99, 10, 11 } },
                [2] = new LoadEffectData { Name = "Tying", Purpose = ePurpose.HORZ, InternalForces = { 11 } },
                [3] = new LoadEffectData { Name = "Capacity", Purpose = ePurpose.DESIGN, InternalForces = { 10 } },
                [4] = new LoadEffectData { Name = "Off", Purpose = ePurpose.STANDARD, IsActive = false, InternalForces = { 10 } },
            };

            Assert.Equal(new[] { ("LC1", "=> ERROR <= / BeginCaption"), ("", "=> ERROR <= / EndAbr") }, new Rows(loads, forces, ConnectionHeaderData.AnalysisCheckType.eStress).Get());
            Assert.Equal(new[] { ("Capacity", "=> ERROR <= / BeginCaption") }, new Rows(loads, forces, ConnectionHeaderData.AnalysisCheckType.CapacityDesign).Get());
            Assert.Equal(new[] { ("Tying", "=> ERROR <= / EndAbr") }, new Rows(loads, forces, ConnectionHeaderData.AnalysisCheckType.HorizontalTying).Get());
        }
    }
}
