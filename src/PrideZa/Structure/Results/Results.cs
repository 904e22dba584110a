using System.Collections.Generic;
using AnalysisModel;

namespace PrideZa.Structure.Results
{
	/// <summary>
	/// The results of the member design model.
	/// </summary>
	public class Results
	{
		/// <summary>The finite element results; null when the model is not solved.</summary>
		public FemResults FemResults { get; set; }

		/// <summary>The solved models of the member and of the connection.</summary>
		public IAnalysisModel MemberAnalysisModel { get; set; }

		public IAnalysisModel ConnectionAnalysisModel { get; set; }

		/// <summary>The connection model of the buckling and nonlinear analyses.</summary>
		public IAnalysisModel ConnectionStabilityAnalysisModel { get; set; }

		/// <summary>Result files by load case id, one set an analysis.</summary>
		public IDictionary<int, string> LinearResultFiles { get; set; }

		/// <summary>Linear result files of the structure, read for any model but the member model.</summary>
		public IDictionary<int, string> StructureLinearResultFiles { get; set; }

		public IDictionary<int, string> BucklingResultFiles { get; set; }

		public IDictionary<int, string> NonlinearResultFiles { get; set; }
	}
}
