using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>The node ids of an element, in order.</summary>
	public class ElementTopology
	{
		public ElementTopology(IList<int> nodeIds)
		{
			NodeIds = nodeIds;
		}

		public IList<int> NodeIds { get; }
	}
}
