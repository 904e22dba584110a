namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one bolt, by the id of the connector.
	/// </summary>
	public interface IDetailingChecksBolt : IDetailingChecks
	{
		int ConnectorID { get; }
	}
}
