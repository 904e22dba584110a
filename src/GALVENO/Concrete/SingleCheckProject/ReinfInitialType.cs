namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>Reinforcement taken for the initial state of a staged section.</summary>
	public enum ReinfInitialType
	{
		FullReinforcement,
	}
}
