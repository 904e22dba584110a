namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is a 3D polyline; its object is given by GetParentObject of the base.
	/// </summary>
	public interface IRebarParentElementPolyline3D : IRebarParentElementBase
	{
	}
}
