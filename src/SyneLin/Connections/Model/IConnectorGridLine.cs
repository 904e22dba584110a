namespace SyneLin.Connections.Model
{
	/// <summary>A line of a connector grid; a bolt or anchor can be placed where two of them cross.</summary>
	public interface IConnectorGridLine
	{
	}
}
