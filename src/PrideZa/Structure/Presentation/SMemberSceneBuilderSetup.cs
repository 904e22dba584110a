namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// Setup handed to every task that builds the 3D scene of the member design model: how the model
	/// and its results are drawn.
	/// </summary>
	public class SMemberSceneBuilderSetup
	{
	}
}
