/*
 * Holds the summary of the MNA, LBA and GMNIA analyses and folds their pass states into one
 * overall flag; the LBA eigenvalue is stored but takes no part in that flag.
 */
namespace PrideZa.Structure.Presentation.ResultsData
{
	public class SummaryResults
	{
		public SummaryResults()
		{
		}

		public bool IsMna { get; set; }

		public AnalysisItemData MnaAnalysis { get; set; }

		public PlateResultData MnaPlates { get; set; }

		public bool IsLba { get; set; }

		public double LbaEigen { get; set; }

		public bool IsGmnia { get; set; }

		public AnalysisItemData GmniaAnalysis { get; set; }

		public PlateResultData GmniaPlates { get; set; }

		public bool GetOverallStatus()
		{
			// Starting at true means that with no analysis flagged, the overall status is true.
			bool overallStatus = true;

			if (IsMna)
			{
				// A null analysis status counts as a failure.
				overallStatus &= MnaAnalysis.Status ?? false;
				overallStatus &= MnaPlates.Status;
			}
			if (IsGmnia)
			{
				overallStatus &= GmniaAnalysis?.Status ?? false;
				overallStatus &= GmniaPlates?.Status ?? false;
			}

			return overallStatus;
		}
	}
}
