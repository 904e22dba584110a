namespace CI.Common.Store.History
{
	/// <summary>
	/// The undo/redo history of the store states, resolved from the container and handed to the
	/// root reducer.
	/// </summary>
	public interface IStateHistory<TState>
	{
	}
}
