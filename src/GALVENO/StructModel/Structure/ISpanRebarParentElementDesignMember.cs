namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is one span of a member of a design member.
	/// </summary>
	public interface ISpanRebarParentElementDesignMember : IRebarParentElementDesignMember
	{
	}
}
