using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn.DRDPlugIn.Report
{
	/// <summary>
	/// Header of a detail design item: its id and name, the design code, whether it is a 3D model,
	/// whether it has been calculated (null when never), whether all loads could be applied, and
	/// the governing check value with its limit.
	/// </summary>
	[DataContract]
	public class DRDHeaderData
	{
		[DataMember]
		public Guid ItemID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public bool Is3D { get; set; }

		[DataMember]
		public bool? IsCalculated { get; set; }

		[DataMember]
		public bool NotAppliedAllLoad { get; set; }

		[DataMember]
		public double CheckValue { get; set; }

		[DataMember]
		public double LimitCheckValue { get; set; }
	}
}
