namespace GALVENO.StructModel.Structure
{
	/// <summary>A reinforced section of a design member that holds for one span of one of its members.</summary>
	public interface IDesignMemberReinforcedSectionOnSpan : IDesignMemberReinforcedSectionBase
	{
		/// <summary>Id of the member (IMember1D) the span lies on.</summary>
		int Member1D { get; }

		/// <summary>Index of the span in the span elements of that member.</summary>
		int SpanElementIndex { get; }
	}
}
