using System;

namespace AnalysisModel
{
	/// <summary>The bond between a reinforcement and the concrete: the properties its bond elements share.</summary>
	public interface IConcreteReinforcementBond : ICloneable
	{
	}
}
