namespace SyneLin.Connections.Model
{
	/// <summary>A fastener of a connector grid (bolt or anchor).</summary>
	public interface IConnector : IConnectionPart
	{
		/// <summary>Library properties of the connector assembly.</summary>
		IConnectorProperties Properties { get; }

		/// <summary>Position of the connector in the plane of its grid.</summary>
		System.Windows.Point PositionInGrid { get; }

		/// <summary>Length of the connector.</summary>
		double Length { get; }
	}
}
