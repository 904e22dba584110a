namespace GALVENO.Geometry3D.GeometryModel
{
	/// <summary>Creates the geometry items of the model; no member is called yet.</summary>
	public interface IGeometryModelFactory
	{
	}
}
