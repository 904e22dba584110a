namespace SyneLin.Connections.Model
{
	/// <summary>An anchor of an anchor grid.</summary>
	public interface IAnchor : IConnector
	{
	}
}
