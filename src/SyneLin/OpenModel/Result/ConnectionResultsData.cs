using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Results of a connection calculation returned by the connection service.
	/// </summary>
	public class ConnectionResultsData
	{
		/// <summary>The check results, one for each connection calculated.</summary>
		public List<ConnectionCheckRes> ConnectionCheckRes { get; set; } = new List<ConnectionCheckRes>();
	}
}
