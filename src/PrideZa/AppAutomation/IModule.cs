namespace PrideZa.AppAutomation
{
	/// <summary>
	/// A module of the application (an editor of connections, members, ...) that can be asked to close.
	/// </summary>
	public interface IModule
	{
		string Name { get; }

		/// <summary>Whether the module can close now, or needs the user to confirm it first.</summary>
		ClosingStatus IsClosingPossible();

		void Close();
	}
}
