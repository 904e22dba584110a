namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one anchor, by the id of the connector.
	/// </summary>
	public interface IDetailingChecksAnchor : IDetailingChecks
	{
		int ConnectorID { get; }
	}
}
