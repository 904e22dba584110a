namespace SyneLin.ConnectionService.Model
{
	/// <summary>
	/// Parameters of a custom connection model given to the connection service.
	/// </summary>
	public class CustConnectionInput
	{
	}
}
