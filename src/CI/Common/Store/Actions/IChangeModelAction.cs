namespace CI.Common.Store.Actions
{
	/// <summary>
	/// Marks a store action that changes the model (loads, calculation settings, fire exposure...).
	/// </summary>
	public interface IChangeModelAction
	{
	}
}
