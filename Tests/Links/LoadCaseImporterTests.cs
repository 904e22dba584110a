using System;
using System.Collections.Generic;
using IdeaMidasCivilNXPlugin.Identifiers;
using IdeaMidasCivilNXPlugin.Importers;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;
using PrideZa.BimApiLink.Importers;
using SyneLin.OpenModel.Loading;
using Xunit;
using BimApi = PrideZa.BimApi;

namespace Tests.Links
{
    public class LoadCaseImporterTests
    {
        // the host's static load cases and combinations by id; nothing else is asked for
        private sealed class Client : IMidasNXClient
        {
            public Material GetMaterial(string id) => throw new NotSupportedException();
            public Section GetSection(string id) => throw new NotSupportedException();
            public StaticLoadCase GetStaticLoadCase(string id) => id == "4" ? new StaticLoadCase { NAME = "Dead", TYPE = "D" } : throw new KeyNotFoundException(id);
            public Dictionary<string, StaticLoadCase> GetStaticLoadCases() => throw new NotSupportedException();
            public Dictionary<string, string> GetStaticLoadCasesByName() => throw new NotSupportedException();
            public CombinationDetail GetGeneralCombination(string id) => id == "9" ? new CombinationDetail { NAME = "ENV1", iTYPE = 1 } : throw new KeyNotFoundException(id);
            public Dictionary<string, CombinationDetail> GetGeneralCombinations() => throw new NotSupportedException();
            public Dictionary<string, string> GetGeneralCombinationsByName() => throw new NotSupportedException();
            public ForceTable GetBeamForce(ForceRequest request) => throw new NotSupportedException();
        }

        // a dead load case ("D") is permanent in the load group "grouped"; an envelope combination
        // becomes a self-weight-generator case named "<name>-envelopecombi" in the group
        // "ungrouped" (partial factors 1.0 / 1.35 / 1.5, no psi)
        [Fact]
        public void LoadCasesAndCombinationsAreImportedWithTheirLoadGroups()
        {
            var importer = new BimApiImporter()
                .Register<BimApi.IIdeaLoadCase>(new LoadCaseImporter(new Client()))
                .Register<BimApi.IIdeaLoadGroup>(new LoadGroupImporter());

            var dead = importer.Get<BimApi.IIdeaLoadCase>(new LoadIdentifier("4", LoadCaseIdentifierType.LoadCase));
            Assert.Equal("Dead", dead.Name);
            Assert.Equal(LoadCaseType.Permanent, dead.LoadType);
            Assert.Equal("grouped", dead.LoadGroup.Name);

            var env = importer.Get<BimApi.IIdeaLoadCase>(new LoadIdentifier("9", LoadCaseIdentifierType.EnvelopeCombination));
            Assert.Equal("ENV1-envelopecombi", env.Name);
            Assert.Equal(LoadCaseType.SteelWeightGenerator, env.LoadType);
            Assert.Equal(LoadCaseSubType.Permanent, env.Type);
            Assert.Equal("ungrouped", env.LoadGroup.Name);
            Assert.Equal(1.35, env.LoadGroup.GammaGSup);
            Assert.Equal(1.0, env.LoadGroup.GammaGInf);
            Assert.Equal(1.5, env.LoadGroup.GammaQ);
        }
    }
}
