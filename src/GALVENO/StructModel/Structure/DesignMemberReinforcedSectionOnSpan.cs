using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A reinforced section of a design member that holds for one span of one of its members.</summary>
	public class DesignMemberReinforcedSectionOnSpan : IDesignMemberReinforcedSectionOnSpan
	{
		public DesignMemberReinforcedSectionOnSpan(IReinforcedSection reinforcedSection, int member1D, int spanElementIndex)
		{
			ReinforcedSectionLink = reinforcedSection;
			Member1D = member1D;
			SpanElementIndex = spanElementIndex;
		}

		public IReinforcedSection ReinforcedSectionLink { get; }

		public int Member1D { get; }

		public int SpanElementIndex { get; }
	}
}
