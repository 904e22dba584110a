namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// The check result of one connection as the connection engine returns it. The engine is not in the
	/// repo, so its parts are held as they come: callers copy them and write them out as XML.
	/// </summary>
	public class ConnectionCheckRes
	{
		public object BucklingRes { get; set; }

		public object ResultsControls { get; set; }

		public object ConnectionElements { get; set; }
	}
}
