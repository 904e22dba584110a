namespace SyneLin.Models.Connection
{
	public class ConnectionEditorVM
	{
	}
}
