namespace PrideZa.License.Seat
{
	/// <summary>Seats of one licence feature, as the account service sends them.</summary>
	public class FeatureSeatStatus : IFeatureSeatStatus
	{
		public string Id { get; set; }

		public int MaxActivations { get; set; }

		public int CurrentActivations { get; set; }
	}
}
