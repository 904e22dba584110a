using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The patterns placing the bars of a group along one span of the design member.</summary>
	public interface ISpanPattern
	{
		/// <summary>The patterns on the span (null when none were given).</summary>
		IList<IRebarPatternBase> Patterns { get; }
	}
}
