using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.ConnectionChecks.Models;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionDesign.PresentationLogic.ViewModels;
using PrideZa.Models.Connection;
using PrideZa.Public;
using PrideZa.SharedSettings.Models;
using Xunit;

namespace Tests.ConModeler
{
    public class ConViewerViewModelTests
    {
        private sealed class Project : IIdeaProjectModel
        {
            public ConDataContract DataContract { get; } = new ConDataContract();
        }

        private sealed class Model : IConnectionDataModel
        {
            public Guid Id { get; set; }
            public ConnectionDataContract DataContract => null;
        }

        // the connection-model service lies outside these parts; this one records the connections asked for
        private sealed class ModelService : IConnectionDataModelService
        {
            public readonly List<(Guid Id, IIdeaProjectModel Project)> Asked = new List<(Guid, IIdeaProjectModel)>();

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, IIdeaProjectModel ideaProjectModel)
            {
                Asked.Add((connectionId, ideaProjectModel));
                return new Model { Id = connectionId };
            }

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConnectionDataContract connectionData, IBlobStorage projectStorage) => throw new NotSupportedException();

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConDataContract projectData, IBlobStorage projectStorage) => throw new NotSupportedException();
        }

        private sealed class Renderer : IScene3DRenderer
        {
            public readonly List<IViewport> Initialized = new List<IViewport>();

            public void InitializeViewport(IViewport viewport, Colors colors, Scene3d scene3d) => Initialized.Add(viewport);

            public void InitializeResultPresenter(IAnalysisModel analysisModel, GALVENO.Results.Presenter.IResultsData resultsData) => throw new NotSupportedException();

            public void DrawDesignModel(IConnectionDataRepository connectionDataRepository, SceneType sceneType, ConnectionDrawingSetup drawSetup) => throw new NotSupportedException();

            public void DrawSimpleSceneWithResults(IConnectionDataRepository connectionDataRepository, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, ISteelSettingsProvider steelSettingsProvider, GALVENO.Results.IResultsSettingsGlobal resultsSettingsGlobal) => throw new NotSupportedException();

            public void DrawClippingBox(IConnectionDataRepository connectionDataRepository, ConnectionDrawingSetup drawSetup) => throw new NotSupportedException();

            public void ClearScene() => throw new NotSupportedException();
        }

        private sealed class Viewport : IViewport
        {
            public ViewType TypeOfView { get; set; }
            public ViewActionMode ViewActionMode { get; set; }
            public CameraProjection CameraProjectionType { get; set; }
            public DisplayTypeMode DisplayTypeMode { get; set; }
            public double ZoomFactor { get; set; }
            public bool ShowViewCubeIcon { get; set; }
            public bool PlanarReflections { get; set; }
            public void ZoomFit() { }
            public void Invalidate() { }
            public void SetViewToClippingBox(bool reverse) { }
            public System.Drawing.Bitmap RenderToBitmap() => null;
            public System.Drawing.Bitmap RenderToBitmap(int width, int height) => null;
            public void SetBkGradient(System.Drawing.Color top, System.Drawing.Color middle, System.Drawing.Color bottom, double gradientRatio) { }
            public void CreateCrossSectionRects() { }
            public void LoadImages() { }
            public void SetAntialiasing(AntialiasingSamplesNumberType samples) { }
            public void SetSmoothLines(bool smooth) { }
            public void SetSmoothText(bool smooth) { }
            public void SetShowOrientationGuide(bool show) { }
            public void SetAlternativeSelectionBehavior(bool alternative) { }
            public void SetAdjustPointerSizeAccordingToModelScope(bool adjust) { }
            public void SetRenderer(RendererType renderer) { }
            public void HideOriginSymbol() { }
            public void Dispose() { }
        }

        // records the viewport the scene has when it is told that its viewport is ready
        private sealed class Scene : Scene3DViewModelBase
        {
            public readonly List<IViewport> SeenOnInitialized = new List<IViewport>();

            public Scene(IScene3DRenderer renderer) : base(renderer, null, null, null, null, null, null)
            {
            }

            protected override void OnViewportInitialized() => SeenOnInitialized.Add(Viewport);
        }

        private static ConnData Connection(string name)
        {
            var data = ConnData.Default;
            data.Header.Name = name;
            return data;
        }

        // a new project lists its connections by id and name, selects the first and shows its model;
        // every selection shows the selected connection again
        [Fact]
        public void NewProjectListsConnectionsAndShowsTheFirst()
        {
            var project = new Project();
            var first = Connection("Knee");
            var second = Connection("Apex");
            project.DataContract.Connections.Add(1, first);
            project.DataContract.Connections.Add(2, second);
            var service = new ModelService();
            var vm = new IdeaConViewerViewModel(new Scene3DViewModel(null, null, null, null, null, null, null), service);

            vm.IdeaProjectModel = project;

            Assert.Equal(new[] { first.Header.ConnectionID, second.Header.ConnectionID }, vm.ProjectItems.Select(p => p.Key));
            Assert.Equal(new[] { "Knee", "Apex" }, vm.ProjectItems.Select(p => p.Value));
            Assert.Equal(first.Header.ConnectionID, vm.SelectedProjectItem);
            Assert.Equal(first.Header.ConnectionID, service.Asked.Single().Id);
            Assert.Same(project, service.Asked.Single().Project);

            vm.SelectedProjectItem = second.Header.ConnectionID;
            vm.SelectedProjectItem = second.Header.ConnectionID;
            Assert.Equal(new[] { second.Header.ConnectionID, second.Header.ConnectionID }, service.Asked.Skip(1).Select(a => a.Id));

            Assert.Throws<ArgumentNullException>(() => vm.IdeaProjectModel = null);
        }

        // the view assigns the viewport: the renderer takes it first, then the scene, which draws
        // a model stored before, finds it as its viewport
        [Fact]
        public void SceneFindsItsViewportWhenItIsInitialized()
        {
            var renderer = new Renderer();
            var scene = new Scene(renderer);
            var viewport = new Viewport();

            scene.Viewport = viewport;

            Assert.Same(viewport, renderer.Initialized.Single());
            Assert.Same(viewport, scene.SeenOnInitialized.Single());
            Assert.Same(viewport, scene.Viewport);
        }
    }
}
