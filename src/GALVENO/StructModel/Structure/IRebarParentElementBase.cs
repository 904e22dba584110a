namespace GALVENO.StructModel.Structure
{
	public interface IRebarParentElementBase
	{
		/// <summary>
		/// The model object the rebar follows: a point, a polyline, a member or a design member.
		/// </summary>
		object GetParentObject();
	}
}
