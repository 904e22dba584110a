namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The polyline of a rebar (the geometry of a stirrup or of a bar).
	/// </summary>
	public interface IRebarPolyLine3D
	{
	}
}
