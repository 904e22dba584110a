using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of a 2D finite element for one result case.</summary>
	[Serializable]
	public class ResultElement2D : ResultElement2DBase
	{
		public ResultElement2D(IFemElement2D element, int id)
			: base(id)
		{
			Element = element;
		}

		public IFemElement2D Element { get; set; }

		public IFemElement2D Element2D => Element;

		public IFemElement2D ContainerElement => Element;

		public IFemElement2D TopologyData => Element;

		/// <summary>Copy of the result with copies of its node results.</summary>
		public ResultElement2D Clone()
		{
			var copy = new ResultElement2D(Element, Id) { Stage = Stage, SteelContribution = SteelContribution };
			foreach (ResultElement2DNode node in Nodes)
				copy.Nodes.Add(node.Clone());
			return copy;
		}
	}
}
