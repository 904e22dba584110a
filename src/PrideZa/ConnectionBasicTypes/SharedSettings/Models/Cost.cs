using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Cost settings of the steel shared settings: the user's preferences for the cost estimation.
	/// </summary>
	[DataContract]
	public class Cost
	{
		[DataMember]
		public CostUserPreferencesSettings CostUserPreferences { get; set; } = new CostUserPreferencesSettings();

		[DataContract]
		public class CostUserPreferencesSettings
		{
			/// <summary>Symbol of the currency the costs are given in.</summary>
			[DataMember]
			public string CurrencyUnitSymbol { get; set; }
		}
	}
}
