namespace SyneLin.Connections.Model
{
	/// <summary>A bolt of a bolt grid.</summary>
	public interface IBolt : IConnector
	{
	}
}
