using System.Collections.Generic;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The check results of a detail design model, one collection a check, each keyed by its id
	/// (the crack width and bond model collections by the item table: 1 reinforcement, 2 tendons).
	/// </summary>
	public class CheckResultsData
	{
		public Dictionary<int, SummaryCheckGroupResData> SummaryGroup { get; set; } = new Dictionary<int, SummaryCheckGroupResData>();

		public Dictionary<int, UlsStrengthCheckResData> UlsStrength { get; set; } = new Dictionary<int, UlsStrengthCheckResData>();

		public Dictionary<int, StressCheckResData> Stress { get; set; } = new Dictionary<int, StressCheckResData>();

		public Dictionary<int, CrackWidthCheckResDataCollection> CrackWidthCollection { get; set; } = new Dictionary<int, CrackWidthCheckResDataCollection>();

		public Dictionary<int, BondModelCheckResDataCollection> BondModelCollection { get; set; } = new Dictionary<int, BondModelCheckResDataCollection>();

		public Dictionary<int, DeflectionCheckResData> CheckDeflection { get; set; } = new Dictionary<int, DeflectionCheckResData>();

		public Dictionary<int, ReinforcementRatioResData> ReinforcementRatio { get; set; } = new Dictionary<int, ReinforcementRatioResData>();

		/// <summary>The check value of the governing stress result.</summary>
		public double ActualCheckValue { get; set; }

		/// <summary>A new empty set of results on each get.</summary>
		public static CheckResultsData Default
		{
			get { return new CheckResultsData(); }
		}
	}
}
