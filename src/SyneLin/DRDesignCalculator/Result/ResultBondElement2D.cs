using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of a concrete-reinforcement bond element for one result case.</summary>
	[Serializable]
	public class ResultBondElement2D : ResultElement2DBase
	{
		public ResultBondElement2D(IConcreteReinforcementBondElement element, int id)
			: base(id)
		{
			Element = element;
		}

		public IConcreteReinforcementBondElement Element { get; set; }
	}
}
