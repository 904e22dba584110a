using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of single bars of a design member.</summary>
	public interface IRebarSingleGroup : IRebarBaseGroup
	{
		/// <summary>The bars of the group.</summary>
		IList<IRebarSingle> Rebars { get; }

		/// <summary>The reinforced section of the member the group was generated from.</summary>
		IDesignMemberReinforcedSectionBase DesignMemberReinforcedSection { get; }

		/// <summary>The section and the layer of bars in it the group was generated from.</summary>
		SingleGroupOrigin GroupOrigin { get; }

		/// <summary>The patterns placing the bars along each span (null or empty: the bars run along the whole member).</summary>
		IList<ISpanPattern> SpanPatterns { get; }
	}
}
