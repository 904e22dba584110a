using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using Xunit;

namespace Tests.Misc
{
    // the transient-analysis (temperature) reader of the solver files: the .s40 index holds the
    // block count and the load-step count, then (node id, seek) pairs; .r40 holds the values of
    // each node, one float per load step
    public class SolverK2TAReaderTests
    {
        private class Settings : IResultsSettings
        {
            public TypeResults TypeResults { get; set; }
            public IResultsSettingsGlobal ResultsSettingsGlobal { get; set; }
            public SelectionItemList SelectionItemList { get; } = new SelectionItemList();
            public int Stage { get; set; }
        }

        private class Storage : IResultsStorage
        {
            public readonly List<(IModelItem Item, ItemResults Results)> Added = new List<(IModelItem, ItemResults)>();
            public void AddItemResults(IModelItem item, ItemResults results) => Added.Add((item, results));
        }

        // the reader joins the folder and the file name with a backslash, as on Windows; under
        // Mono that names a file "k2\SolverFile.x" next to the folder, or with MONO_IOMAP a file in
        // it, so the folder is made too (in a temp folder)
        private static string SolverFolder()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "k2ta-" + Guid.NewGuid().ToString("N"))).FullName;
            string folder = Directory.CreateDirectory(Path.Combine(root, "k2")).FullName;
            Write(folder, "s40", w => { w.Write(2L); w.Write(3L); w.Write(5L); w.Write(0L); w.Write(9L); w.Write(12L); });
            Write(folder, "r40", w => { foreach (float v in new[] { 1f, 2f, 3f, 4f, 5f, 6f }) w.Write(v); });
            Write(folder, "s99", w => w.Write(2L));
            Write(folder, "r99", w => { w.Write(0.5f); w.Write(1.5f); });
            return folder;
        }

        private static void Write(string folder, string ext, Action<BinaryWriter> body)
        {
            using (var w = new BinaryWriter(File.Create(folder + "\\SolverFile." + ext)))
                body(w);
        }

        private static Node Node(int id) => new Node(0, 0, 0) { Id = id };

        // ReadResults stores, for every selected node, one block of values per load step with the
        // node as its section; empty selection slots are skipped; a result kind the reader does not
        // serve stores nothing
        [Fact]
        public void ReadResultsStoresTheTemperaturesOfEachSelectedNode()
        {
            string folder = SolverFolder();
            var model = new AnalysisModelK2(folder, 1) { NameSolverInputFileNoExt = folder + "\\SolverFile" };
            var settings = new Settings { TypeResults = TypeResults.NodalTemperature };
            Node a = Node(5), b = Node(9);
            settings.SelectionItemList.List.Add(a);
            settings.SelectionItemList.List.Add(null);
            settings.SelectionItemList.List.Add(b);
            var storage = new Storage();

            new SolverK2TAReader { ResultSettings = settings }.ReadResults(storage, null, model, null);

            Assert.Equal(2, storage.Added.Count);
            Assert.Same(a, storage.Added[0].Item);
            Assert.Equal(new[] { 1f, 2f, 3f }, storage.Added[0].Results.Values);
            Assert.Equal(new[] { 4f, 5f, 6f }, storage.Added[1].Results.Values);
            ResultsStoringInfo info = storage.Added[1].Results.Infos.Single();
            Assert.Equal((1, 3, 1), (info.NumSection, info.NumCase, info.NumVal));
            Assert.Equal(9, storage.Added[1].Results.Sections.Single().ElemId);

            var other = new Storage();
            settings.TypeResults = TypeResults.DeformationNodes;
            new SolverK2TAReader { ResultSettings = settings }.ReadResults(other, null, model, null);
            Assert.Empty(other.Added);
        }

        // each node's values are read at the place its index gives, so nodes selected out of the
        // file's block order still get their own values
        [Fact]
        public void NodesSelectedOutOfBlockOrderGetTheirOwnValues()
        {
            string folder = SolverFolder();
            var model = new AnalysisModelK2(folder, 1) { NameSolverInputFileNoExt = folder + "\\SolverFile" };
            var settings = new Settings { TypeResults = TypeResults.NodalTemperature };
            settings.SelectionItemList.List.Add(Node(9));
            settings.SelectionItemList.List.Add(Node(5));
            var storage = new Storage();

            new SolverK2TAReader { ResultSettings = settings }.ReadResults(storage, null, model, null);

            Assert.Equal(new[] { 4f, 5f, 6f }, storage.Added[0].Results.Values);
            Assert.Equal(new[] { 1f, 2f, 3f }, storage.Added[1].Results.Values);
        }

        // the step times are the first floats of .r99, as many as .s99 counts; the temperatures of
        // the given nodes come by node id, one value per step
        [Fact]
        public void StepTimesAndNodeTemperaturesAreReadPerStep()
        {
            string folder = SolverFolder();
            var reader = new SolverK2TAReader();

            Assert.Equal(new[] { 0.5, 1.5 }, reader.ReadAllLoadCaseStepTimes(folder));

            IDictionary<int, IList<double>> temperatures = reader.ReadAllLoadCaseStepTemperatures(folder, new IPoint3D[] { Node(5), Node(9) });
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, temperatures[5]);
            Assert.Equal(new[] { 4.0, 5.0, 6.0 }, temperatures[9]);
        }
    }
}
