namespace CI.Common.Store.Actions
{
	/// <summary>
	/// Marks a store action that changes the reinforcement; the app-state reducer treats it as a
	/// model change.
	/// </summary>
	public interface IReinforcementAction
	{
	}
}
