namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is a point; its object is given by GetParentObject of the base.
	/// </summary>
	public interface IRebarParentElementPoint3D : IRebarParentElementBase
	{
	}
}
