namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Factory of the connection commands handed to a fastener strategy (IFastenerStrategy.Execute);
	/// no caller in the code uses a member of it yet.
	/// </summary>
	public class ConnectionCmdFactory
	{
	}
}
