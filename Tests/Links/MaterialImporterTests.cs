using System;
using System.Collections.Generic;
using IdeaMidasCivilNXPlugin.Importers;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;
using Xunit;
using BimApi = PrideZa.BimApi;
using BimApiLink = PrideZa.BimApiLink;

namespace Tests.Links
{
    public class MaterialImporterTests
    {
        // the host's materials by id; nothing else is asked for
        private sealed class Client : IMidasNXClient
        {
            public readonly Dictionary<string, Material> Materials = new Dictionary<string, Material>();
            public Material GetMaterial(string id) => Materials[id];
            public Section GetSection(string id) => throw new NotSupportedException();
            public StaticLoadCase GetStaticLoadCase(string id) => throw new NotSupportedException();
            public Dictionary<string, StaticLoadCase> GetStaticLoadCases() => throw new NotSupportedException();
            public Dictionary<string, string> GetStaticLoadCasesByName() => throw new NotSupportedException();
            public CombinationDetail GetGeneralCombination(string id) => throw new NotSupportedException();
            public Dictionary<string, CombinationDetail> GetGeneralCombinations() => throw new NotSupportedException();
            public Dictionary<string, string> GetGeneralCombinationsByName() => throw new NotSupportedException();
            public ForceTable GetBeamForce(ForceRequest request) => throw new NotSupportedException();
        }

        // a host material becomes a material by name under the host's id: "STEEL" steel, "CONC"
        // concrete; any other kind stops the import
        [Fact]
        public void SteelAndConcreteAreImportedByNameAndOtherKindsStopTheImport()
        {
            var client = new Client();
            client.Materials["1"] = new Material { TYPE = "STEEL", NAME = "S355" };
            client.Materials["2"] = new Material { TYPE = "CONC", NAME = "C30/37" };
            client.Materials["3"] = new Material { TYPE = "USER", NAME = "Timber" };
            var importer = new MaterialImporter(client);

            var steel = Assert.IsType<BimApiLink.BimApi.IdeaMaterialByName>(importer.Create("1"));
            Assert.Equal(BimApi.MaterialType.Steel, steel.MaterialType);
            Assert.Equal("S355", steel.Name);
            Assert.Equal("1", steel.Identifier.GetStringId());

            var concrete = Assert.IsType<BimApiLink.BimApi.IdeaMaterialByName>(importer.Create("2"));
            Assert.Equal(BimApi.MaterialType.Concrete, concrete.MaterialType);
            Assert.Equal("C30/37", concrete.Name);

            Assert.Throws<NotImplementedException>(() => importer.Create("3"));
        }
    }
}
