namespace PrideZa.Services.Detail
{
	/// <summary>
	/// Severity of a detail validation message.
	/// </summary>
	public enum ValidationMessageType
	{
		Error,
		Warning,
		Info
	}
}
