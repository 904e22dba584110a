/*
 * Bundles report input: the main data contract, the report type and the required culture,
 * serializable both as [Serializable] and as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	[Serializable]
	[DataContractAttribute()]
	public class ConReportData
	{
		[DataMemberAttribute()]
		public ConDataContract MainData { get; set; }
		[DataMemberAttribute()]
		public SyneLin.Common.TypeReport TypeReport { get; set; }
		[DataMemberAttribute()]
		public string RequiredCulture { get; set; }
	}
}
