namespace GALVENO.Results
{
	/// <summary>
	/// What results are read: their kind and the global settings of evaluation and presentation.
	/// </summary>
	public interface IResultsSettings
	{
		TypeResults TypeResults { get; set; }

		IResultsSettingsGlobal ResultsSettingsGlobal { get; set; }

		SelectionItemList SelectionItemList { get; }

		int Stage { get; }
	}
}
