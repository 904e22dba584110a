namespace PrideZa.Structure.Presentation.ResultsData
{
	/// <summary>
	/// Summary of one analysis run; Status is null while the analysis has no result.
	/// </summary>
	public class AnalysisItemData
	{
		public bool? Status { get; set; }
	}
}
