using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using PrideZa.SMember;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using SyneLin.ConnectionPresenter;
using Xunit;

namespace Tests.Framework
{
    public class SceneNodesTests
    {
        private class Node : ElementBase, IPoint3D
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
        }

        private class Data : IPresentationData
        {
            public SyneLin.IIdeaProject Project => null;
            public IContainerStorage Model { get; set; }
            public int SubStructureId => 1;
            public SyneLin.WsLibCssService.MaterialType MaterialType => default;
            public ResultsDrawingSetup ResultsDrawingSetup => null;
            public SelectedViewEnum SelectedView => default;
            public int ExtremeLoadCaseId => 0;
            public PrideZa.Structure.Results.Results Results => null;
            public StructureModelType ModelType => default;
            public GALVENO.StructModel.Structure.ISubStructure SubStructure => null;
        }

        private class Scene : IDataModel
        {
            public List<IModelItem> Items = new List<IModelItem>();
            public IList<IModelItem> ModelItems => Items;
            public void Add(IModelItem item) => Items.Add(item);
            public void AddItem(IModelItem item) => Items.Add(item);
            public void AddItems(IEnumerable<IModelItem> items) => Items.AddRange(items);
            public void Remove(IEnumerable<IModelItem> items) { foreach (var i in items.ToList()) Items.Remove(i); }
            public void RemoveItems(IEnumerable<IModelItem> items) => Remove(items);
            public void AddDataElement(IModelItem element) { }
            public void RemoveDataElements(IEnumerable<IModelItem> elements) { }
            public IList<IModelItem> DataCollection => null;
            public int CountDataElements => 0;
            public void UpdateDataElement(IModelItem element) { }
            public void UpdateDataElements(IEnumerable<IModelItem> elements) { }
            public void Notify() { }
            public void AppendHierarchyChild(IModelItem child) { }
            public void AddModelItemToDesigner(IModelItem item) { }
            public void RemoveModelItemsFromDesigner(IEnumerable<IModelItem> items) { }
        }

        // every point of the model is shown as a node at that point, labelled by its name or,
        // without one, by its id; building again replaces the nodes of the previous build
        [Fact]
        public void ModelPointsBecomeLabelledNodesAndRebuildReplacesThem()
        {
            var storage = new ContainerStorageImmutable();
            var points = storage.GetContainer<IPoint3D>();
            var a = new Node { Id = 1, Name = "N1", X = 2.5 };
            var b = new Node { Id = 2 };
            points.Add(a, 1);
            points.Add(b, 2);
            var scene = new Scene();
            var cache = new List<IModelItem>();
            var task = new DatabaseInfo();
            var data = new Data { Model = storage };

            task.ExecuteTask(data, null, scene, cache);
            var nodes = scene.Items.Cast<StructureNodeVM>().OrderBy(n => n.Id).ToList();
            Assert.Equal(new[] { "N1", "2" }, nodes.Select(n => n.Name));
            Assert.Same(a, nodes[0].Point);
            Assert.Equal(2, cache.Count);

            points.Remove(1);
            task.ExecuteTask(data, null, scene, cache);
            Assert.Equal("2", ((StructureNodeVM)scene.Items.Single()).Name);
            Assert.Single(cache);
        }
    }
}
