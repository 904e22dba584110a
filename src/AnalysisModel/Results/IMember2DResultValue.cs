using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>Results of one 2D member: the results of its elements by element id.</summary>
	public interface IMember2DResultValue
	{
		IDictionary<int, IElementResultValue> ElementResults { get; }
	}
}
