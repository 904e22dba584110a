using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	/// <summary>The user's licence options.</summary>
	public interface IConfigurationOptionsV2
	{
		/// <summary>Whether the seat stays reserved when the last program closes.</summary>
		bool KeepSeatReserved { get; }

		/// <summary>Whether the user asked for a seat of <paramref name="featureId"/>.</summary>
		bool GetFeatureRequestedStatus(FeatureId featureId);
	}
}
