using ConModeler.ConnectionPlugIn;

namespace SyneLin.Models.Connection
{
	/// <summary>
	/// Wrapper over the drawing setup of the connection editor: the editor's commands change the
	/// setup through it and read the whole setup back with <see cref="GetValue"/>.
	/// </summary>
	public class ConnectionDrawingSetupWr
	{
		private readonly ConnectionDrawingSetup setup;

		public ConnectionDrawingSetupWr(ConnectionDrawingSetup setup)
		{
			this.setup = setup;
		}

		/// <summary>The view the scene is turned to.</summary>
		public eSceneView SceneView
		{
			get => setup.SceneView;
			set => setup.SceneView = value;
		}

		/// <summary>The wrapped setup.</summary>
		public ConnectionDrawingSetup GetValue()
		{
			return setup;
		}
	}
}
