namespace CI.Geometry3D
{
	/// <summary>Creates the 3D geometry items of a model.</summary>
	public interface IGeomItemFactory3D
	{
	}
}
