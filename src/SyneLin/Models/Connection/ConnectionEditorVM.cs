using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;

namespace SyneLin.Models.Connection
{
	public class ConnectionEditorVM
	{
		/// <summary>The drawing setup of the editor's scene, edited through its wrapper.</summary>
		public ConnectionDrawingSetupWr SetupWrapper { get; } = new ConnectionDrawingSetupWr(new ConnectionDrawingSetup());

		/// <summary>The viewport that shows the editor's 3D scene; the view assigns it when the scene is created.</summary>
		public IViewport Viewport { get; set; }

		public IViewport GetViewport()
		{
			return Viewport;
		}
	}
}
