namespace SyneLin.StructuralModelPresenter2D
{
	/// <summary>
	/// Projection used to draw the 3D structure in a 2D drawing.
	/// </summary>
	public enum Projection3DType
	{
		Isometric
	}
}
