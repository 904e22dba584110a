namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// Gives the arguments of the connection to add, as chosen so far.
	/// </summary>
	public interface IAddConnectionArgumentsProvider
	{
		IAddConnectionArguments CreateArguments();
	}
}
