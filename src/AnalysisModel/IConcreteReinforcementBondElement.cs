namespace AnalysisModel
{
	/// <summary>A bond element between a reinforcement bar or tendon and the concrete around it.</summary>
	public interface IConcreteReinforcementBondElement : IFemElement2D
	{
	}
}
