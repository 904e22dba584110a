namespace SyneLin.ConnectionLink
{
	/// <summary>
	/// A link of the application to a host program, watched for changes of its files.
	/// </summary>
	public class ConnectionLink
	{
	}
}
