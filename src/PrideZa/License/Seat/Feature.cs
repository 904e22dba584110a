using System;

namespace PrideZa.License.Seat
{
	/// <summary>A licence feature known by its id: an edition or a product version, neither of which enables modules.</summary>
	public class Feature : IFeature
	{
		public Feature(FeatureId id)
		{
			switch (id)
			{
				case FeatureId.Basic:
				case FeatureId.Trial:
				case FeatureId.Edu:
					Type = FeatureType.LicenseEdition;
					break;
				case FeatureId.V21:
				case FeatureId.V22:
				case FeatureId.V23:
				case FeatureId.V24:
					Type = FeatureType.ProductVersion;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(id), id, "Unknown feature");
			}

			Id = id;
		}

		/// <summary>The feature named <paramref name="featureIdString"/>; throws for a name that is no known feature.</summary>
		public Feature(string featureIdString)
			: this((FeatureId)Enum.Parse(typeof(FeatureId), featureIdString, true))
		{
		}

		/// <summary>The feature named <paramref name="featureIdString"/>, or null for a name that is no known feature.</summary>
		public static IFeature TryCreateFromFeatureIdString(string featureIdString)
		{
			return Enum.TryParse(featureIdString, true, out FeatureId id) && Enum.IsDefined(typeof(FeatureId), id) ? new Feature(id) : null;
		}

		public FeatureId Id { get; }

		public FeatureType Type { get; }

		public string FeatureName => Id.ToString();

		public int[] Modules { get; } = new int[0];
	}
}
