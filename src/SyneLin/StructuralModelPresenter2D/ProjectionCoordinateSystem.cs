namespace SyneLin.StructuralModelPresenter2D
{
	/// <summary>
	/// Axis of the coordinate system the projected drawing is set up along.
	/// </summary>
	public enum ProjectionCoordinateSystem
	{
		OY
	}
}
