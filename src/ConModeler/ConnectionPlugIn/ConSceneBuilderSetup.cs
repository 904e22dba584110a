namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Setup handed to every task that builds the 3D scene of a connection: how the connection is
	/// drawn (transparency, presentation, clipping box).
	/// </summary>
	public class ConSceneBuilderSetup
	{
		public ConnectionDrawingSetup DrawSetup { get; set; }
	}
}
