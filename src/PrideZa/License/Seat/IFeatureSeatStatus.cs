namespace PrideZa.License.Seat
{
	/// <summary>Seats of one licence feature: how many may be active and how many are.</summary>
	public interface IFeatureSeatStatus
	{
		string Id { get; }

		int MaxActivations { get; }

		int CurrentActivations { get; set; }
	}
}
