namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld of the connection model.
	/// </summary>
	public interface IWeld : IConnectionPart
	{
	}
}
