using System;

namespace AnalysisModel
{
	/// <summary>A bush element that ties a reinforcement node to the concrete.</summary>
	public interface IConcreteReinforcementBushElement : IAnalysisElemBase
	{
		int NodeId { get; set; }

		/// <summary>Number of the one-dimensional element of the reinforcement the bush ties.</summary>
		int FemElem1DNumber { get; set; }

		int GetFemElem1DNumber();
	}
}
