using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The division of a member into spans.
	/// </summary>
	public interface ISpanDefinition
	{
		/// <summary>
		/// The spans of the member, from its start to its end.
		/// </summary>
		IList<ISpan> Spans { get; }
	}
}
