using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	public partial class ResultsCommandArg
	{
		/// <summary>
		/// Steel settings the results are evaluated with.
		/// </summary>
		public ISteelSettingsProvider SteelSettingsProvider { get; set; }
	}
}
