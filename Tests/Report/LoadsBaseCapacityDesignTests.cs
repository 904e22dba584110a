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
    public class LoadsBaseCapacityDesignTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        private sealed class Rows : LoadsBase
        {
            public Rows(IDictionary<int, LoadEffectData> loads, IDictionary<int, InternalForcesData> forces, ConnectionHeaderData.AnalysisCheckType check)
                : base(loads, forces, new Dictionary<int, BeamData>(), new ConnectionModel(), check, false, new Texts()) { }

            public IList<string> Get() => GetLoadEffects().Select(r => r.Name).ToList();
        }

        // a connection checked by the max capacity analysis (the kind the checks set, eMaxCapacity) is the
        // capacity design check: its report lists the design loads only
        [Fact]
        public void MaxCapacityAnalysisListsTheDesignLoads()
        {
            var forces = new Dictionary<int, InternalForcesData> { [10] = new InternalForcesData { BeamId = 1, IsBegin = true } };
            var loads = new Dictionary<int, LoadEffectData>
            {
                [1] = new LoadEffectData { Name = "LC1", Purpose = ePurpose.STANDARD, InternalForces = { 10 } },
                [2] = new LoadEffectData { Name = "Capacity", Purpose = ePurpose.DESIGN, InternalForces = { 10 } },
            };

            Assert.Equal(new[] { "Capacity" }, new Rows(loads, forces, ConnectionHeaderData.AnalysisCheckType.eMaxCapacity).Get());
        }
    }
}
