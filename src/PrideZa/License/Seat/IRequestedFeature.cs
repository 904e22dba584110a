namespace PrideZa.License.Seat
{
	/// <summary>A feature the user may request a seat for.</summary>
	public interface IRequestedFeature
	{
		FeatureId Id { get; }

		FeatureType Type { get; }

		string FeatureName { get; }

		int[] Modules { get; }

		bool CanBeReserved { get; }

		bool Available { get; }

		bool Requested { get; set; }

		int MaxSeatNumber { get; set; }

		int CurrentlyUsedSeatNumber { get; set; }
	}
}
