using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Commands;
using SyneLin.Common.Connection;
using SyneLin.Models.Connection;
using Tests.ConnectionChecks;
using Xunit;

namespace Tests.ConModeler
{
    public class FastViewTests
    {
        // the editor's service as the command meets it: it records what the scene was turned with
        private sealed class Service : IConnectionEditorDAL
        {
            public IViewport Viewport;
            public ConnectionDrawingSetup Setup;
            public eSceneView ViewAtCall;
            public int Calls;

            public void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup)
            {
                Viewport = viewport;
                Setup = drawingSetup;
                ViewAtCall = drawingSetup.SceneView;
                Calls++;
            }
        }

        // a fast-view button: the chosen view is written into the editor's own drawing setup, and
        // the scene of the editor's viewport is turned once with that whole setup
        [Fact]
        public void ChosenViewIsStoredAndTheSceneIsTurnedWithIt()
        {
            var editor = new ConnectionEditorVM { Viewport = InterfaceFake.Of<IViewport>() };
            var service = new Service();

            FastView.Execute(new FastViewArg { View = eSceneView.viewX, MainVM = editor, Service = service });

            Assert.Equal(1, service.Calls);
            Assert.Same(editor.Viewport, service.Viewport);
            Assert.Same(editor.SetupWrapper.GetValue(), service.Setup);
            Assert.Equal(eSceneView.viewX, service.ViewAtCall);
            Assert.Equal(eSceneView.viewX, editor.SetupWrapper.SceneView);
        }
    }
}
