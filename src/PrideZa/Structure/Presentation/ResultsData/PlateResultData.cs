namespace PrideZa.Structure.Presentation.ResultsData
{
	/// <summary>
	/// Summary of the plate results of one analysis; Status tells whether all plates pass.
	/// </summary>
	public class PlateResultData
	{
		public bool Status { get; set; }
	}
}
