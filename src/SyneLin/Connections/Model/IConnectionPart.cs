namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A single part of a connection model (plate, rebar, weld, fastener grid ...), identified by its
	/// Id and by the operation that created it.
	/// </summary>
	public interface IConnectionPart
	{
		int Id { get; set; }

		string Name { get; set; }

		int UniqueId { get; set; }

		int OperationId { get; }

		int OperationSubId { get; }

		object Parameters { get; set; }

		bool IsValidForAnalysis { get; set; }
	}
}
