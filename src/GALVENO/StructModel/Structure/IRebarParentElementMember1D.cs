namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is a 1D member; its object is given by GetParentObject of the base.
	/// </summary>
	public interface IRebarParentElementMember1D : IRebarParentElementBase
	{
	}
}
