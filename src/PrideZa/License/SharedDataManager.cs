using System.Collections.Generic;

namespace PrideZa.License
{
	/// <summary>Licence data shared by the program: the values of the licensed features, by feature number.</summary>
	public sealed class SharedDataManager
	{
		public static SharedDataManager Instance { get; } = new SharedDataManager();

		public LicenseData License { get; } = new LicenseData();

		public sealed class LicenseData
		{
			private readonly Dictionary<int, object> features = new Dictionary<int, object>();

			/// <summary>False when the licence holds no value for the feature (no licence is loaded here).</summary>
			public bool TryGetFeatureValue(int feature, ref object value)
			{
				return features.TryGetValue(feature, out value);
			}
		}
	}
}
