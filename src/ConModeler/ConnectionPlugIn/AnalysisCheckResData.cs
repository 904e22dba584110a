/*
 * Carries the outcome of an analysis check as a data contract. It adds the applied load
 * percentage, critical load coefficient, plate and weld strain maxima, a point list and a
 * singularity flag to the shared check result members.
 */
using ConModeler.DataProviderService;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{

	[DataContractAttribute()]
	public class AnalysisCheckResData:BaseCheckResData
	{

		/// <summary>
		/// Points starts as an empty list, so callers can add to it at once. DataContractSerializer
		/// skips constructors, so Points stays null after reading data that lacks it.
		/// </summary>
		public AnalysisCheckResData()
		{
			Points = new System.Collections.Generic.List<CI.GiCL2D.Point2D>();
		}

		[DataMemberAttribute()]
		public double AppliedLoadPercentage { get; set; }
		[DataMemberAttribute()]
		public double CriticalLoadCoeff { get; set; }
		[DataMemberAttribute()]
		public string Message { get; set; }
		[DataMemberAttribute()]
		public double MaxPlateEps { get; set; }
		[DataMemberAttribute()]
		public double MaxWeldEps { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.IList<CI.GiCL2D.Point2D> Points { get; set; }    
		[DataMemberAttribute()]
		public bool SingularityDetected { get; set; }
		#region Copy
		/// <summary>
		/// Uses the same CopyPropertiesFrom helper as the base class Copy, so one call covers both
		/// the inherited and the analysis-specific members.
		/// </summary>
		public static void Copy(AnalysisCheckResData from, AnalysisCheckResData to)
		{
			to.CopyPropertiesFrom(from);
		}
		#endregion Copy
	}
}
