using System;
using System.Collections.Generic;
using System.Linq;
using IdeaMidasCivilNXPlugin.Identifiers;
using IdeaMidasCivilNXPlugin.Importers;
using IdeaMidasCivilNXPlugin.Utils;
using MidasNX.Contracts.Models;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Results;
using PrideZa.Plugin;
using SyneLin.OpenModel.Model;
using Xunit;

namespace Tests.Links
{
    public class ResultsImporterTests
    {
        // model in kN and mm
        private sealed class Units : IUnitConverter
        {
            public double ForceUnit => 1000;
            public double LengthUnit => 0.001;
        }

        private sealed class Progress : IProgressMessaging
        {
            public void InitProgressDialog() { }
            public void CancelMessage() { }
            public void SetStage(int stage, int stageMax, string name) { }
            public void SetStageProgress(double percentage) { }
        }

        // keeps the last force request
        private sealed class Client : MidasNXModelClient, MidasNX.Contracts.Interfaces.IMidasNXClient
        {
            public ForceRequest Request;
            public new ForceTable GetBeamForce(ForceRequest request) => base.GetBeamForce(Request = request);
        }

        private static Dictionary<string, string> Row(string elem, string load, params string[] pairs)
        {
            var row = new Dictionary<string, string> { { "Elem", elem }, { "Load", load } };
            for (int i = 0; i < pairs.Length; i += 2) row[pairs[i]] = pairs[i + 1];
            return row;
        }

        private static List<SectionForces> Run(MidasNXModelClient client, IIdeaMember1D member, string id, LoadCaseIdentifierType type, params IIdeaMember1D[] others)
        {
            var results = new ResultsImporter(client, new Units(), new Progress()).GetResults(others.Prepend(member).ToList());
            return results.Single(r => r.Object == member).LoadCases[new LoadIdentifier(id, type)];
        }

        // a beam's force table rows for its load case are read in order at 0, 1/4, 1/2, 3/4 and 1;
        // kN -> N (x1000), kNmm -> Nm (x1000 x 0.001 = x1), both shears change sign
        [Fact]
        public void BeamForcesAreReadAtFivePointsInSIUnitsWithShearsReversed()
        {
            var client = new MidasNXModelClient();
            client.StaticLoadCases["1"] = new StaticLoadCase { NAME = "DL" };
            client.ForceRows[TableTypeEnum.GENERAL_BEAM] = Enumerable.Range(0, 5).Select(i => Row("7", "DL",
                "Axial", i.ToString(), "Shear-y", "1.5", "Shear-z", "-2", "Torsion", "3", "Moment-y", "4000", "Moment-z", "-5")).ToList();
            var sections = Run(client, new IdeaMember1D(7) { Type = Member1DType.Beam }, "1", LoadCaseIdentifierType.LoadCase);

            Assert.Equal(new[] { 0, 0.25, 0.5, 0.75, 1 }, sections.Select(s => s.Position));
            var s1 = sections[1];
            // N = 1 x 1000; Vy = 1.5 x -1000; Vz = -2 x -1000; Mx = 3; My = 4000; Mz = -5
            Assert.Equal(new[] { 1000, -1500, 2000, 3, 4000, -5.0 }, new[] { s1.N, s1.Vy, s1.Vz, s1.Mx, s1.My, s1.Mz }.Select(v => Math.Round(v, 9)));
            Assert.Equal(4000, sections[4].N, 9);
        }

        // a combination holding combinations is an envelope read under "NAME(all)" when of type 1,
        // a combination-in-combination read under "NAME" when of type 0, and left out otherwise (as
        // is one of load cases only); a truss gets Force-I at 0 and Force-J at 1 of the first row;
        // a member without rows keeps empty load cases; the truss table is asked for the truss only,
        // with cases as "NAME(ST)", envelopes "NAME(CB:all)", combinations "NAME(CB)"
        [Fact]
        public void CombinationsAreNamedByTypeAndATrussGetsItsEndForces()
        {
            var client = new Client();
            client.StaticLoadCases["1"] = new StaticLoadCase { NAME = "DL" };
            Combination Cb(string name) => new Combination { ANAL = "CB", LCNAME = name, FACTOR = 1 };
            client.GeneralCombinations["12"] = new CombinationDetail { NAME = "C", vCOMB = { new Combination { ANAL = "ST", LCNAME = "DL" } } };
            client.GeneralCombinations["10"] = new CombinationDetail { NAME = "ENV", iTYPE = 1, vCOMB = { Cb("C") } };
            client.GeneralCombinations["11"] = new CombinationDetail { NAME = "CC", vCOMB = { Cb("C") } };
            client.GeneralCombinations["13"] = new CombinationDetail { NAME = "X", iTYPE = 2, vCOMB = { Cb("C") } };
            client.ForceRows[TableTypeEnum.TRUSS] = new List<Dictionary<string, string>>
            {
                Row("8", "DL", "Force-I", "-4", "Force-J", "-4.5"),
                Row("8", "ENV(all)", "Force-I", "6", "Force-J", "7"),
                Row("8", "ENV(all)", "Force-I", "60", "Force-J", "70"),
                Row("8", "CC", "Force-I", "1", "Force-J", "2"),
            };
            var truss = new IdeaMember1D(8) { Type = Member1DType.Truss };
            var beam = new IdeaMember1D(5) { Type = Member1DType.Beam };

            (double, double)[] Ends(string id, LoadCaseIdentifierType type) => Run(client, truss, id, type, beam).Select(s => (s.Position, s.N)).ToArray();
            Assert.Equal(new[] { (0.0, -4000.0), (1.0, -4500.0) }, Ends("1", LoadCaseIdentifierType.LoadCase));
            Assert.Equal(new[] { (0.0, 6000.0), (1.0, 7000.0) }, Ends("10", LoadCaseIdentifierType.EnvelopeCombination));
            Assert.Equal(new[] { (0.0, 1000.0), (1.0, 2000.0) }, Ends("11", LoadCaseIdentifierType.CombinationInCombination));

            var results = new ResultsImporter(client, new Units(), new Progress()).GetResults(new IIdeaMember1D[] { beam, truss });
            Assert.Equal(TableTypeEnum.TRUSS, client.Request.Argument.TABLE_TYPE);
            Assert.Equal(new[] { "8" }, client.Request.Argument.NODE_ELEMS.KEYS);
            Assert.Equal(new[] { "DL(ST)", "ENV(CB:all)", "CC(CB)" }, client.Request.Argument.LOAD_CASE_NAMES);
            Assert.Equal(3, results.Last().LoadCases.Count);
            Assert.All(results.Single(r => r.Object == beam).LoadCases.Values, v => Assert.Empty(v));
        }

        // no rows at all give no results; text that is not an invariant number stops the import
        [Fact]
        public void NoTableGivesNothingAndUnreadableTextStopsTheImport()
        {
            var client = new MidasNXModelClient();
            client.StaticLoadCases["1"] = new StaticLoadCase { NAME = "DL" };
            var beam = new IdeaMember1D(7) { Type = Member1DType.Beam };
            var importer = new ResultsImporter(client, new Units(), new Progress());
            Assert.Empty(importer.GetResults(new IIdeaMember1D[] { beam }));

            client.ForceRows[TableTypeEnum.GENERAL_BEAM] = new List<Dictionary<string, string>> { Row("7", "DL", "Axial", "1,5") };
            Assert.Throws<ArgumentException>(() => importer.GetResults(new IIdeaMember1D[] { beam }));
        }
    }
}
