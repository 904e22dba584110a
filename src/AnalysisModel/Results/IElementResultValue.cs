using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>Results of one finite element: the results at its nodes by node id.</summary>
	public interface IElementResultValue
	{
		IDictionary<int, INodeResult> NodeResults { get; }
	}
}
