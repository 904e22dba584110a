using System;

namespace AnalysisModel
{
	/// <summary>A bond element between a reinforcement bar or tendon and the concrete around it.</summary>
	[Serializable]
	public class ConcreteReinforcementBondElement : FemElement2D, IConcreteReinforcementBondElement
	{
	}
}
