namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Setup handed to every task that builds the scene of a detail design model: how the model is
	/// drawn.
	/// </summary>
	public class DRDSceneBuilderSetup
	{
		public DRDDrawingSetup DrawSetup { get; set; }
	}
}
