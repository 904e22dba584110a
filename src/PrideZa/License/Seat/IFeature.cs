using PrideZa.License.Auth;
namespace PrideZa.License.Seat
{
	/// <summary>A licence feature.</summary>
	public interface IFeature
	{
		FeatureId Id { get; }

		FeatureType Type { get; }

		string FeatureName { get; }

		/// <summary>Numbers of the program modules the feature enables.</summary>
		int[] Modules { get; }
	}
}
