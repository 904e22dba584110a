namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>The layer of the model a view shows.</summary>
	public enum VisibleLayers
	{
		StructuralModel,
	}
}
