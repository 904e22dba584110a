using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	public partial class ResultsCommandArg
	{
		/// <summary>
		/// Steel settings the results are evaluated with.
		/// </summary>
		public ISteelSettingsProvider SteelSettingsProvider { get; set; }

		/// <summary>
		/// True when the source holds the solver's input model.
		/// </summary>
		public bool IsSolverInput { get; set; }

		/// <summary>
		/// True when the source holds the solver's results.
		/// </summary>
		public bool IsSolverResult { get; set; }
	}
}
