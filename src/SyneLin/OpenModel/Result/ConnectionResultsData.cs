namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Results of a connection calculation returned by the connection service.
	/// </summary>
	public class ConnectionResultsData
	{
	}
}
