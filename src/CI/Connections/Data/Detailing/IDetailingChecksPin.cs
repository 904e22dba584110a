namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one pin.
	/// </summary>
	public interface IDetailingChecksPin : IDetailingChecks
	{
	}
}
