using System;
using System.Runtime.Serialization;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
	/// <summary>
	/// Estimated cost of one weld of a connection.
	/// </summary>
	[Serializable]
	[DataContract]
	public class CostEstimationItemWeld : ICostEstimationItemBase
	{
		[DataMember]
		public int UniqueId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public double UnitCost { get; set; }

		[DataMember]
		public double TotalWeight { get; set; }

		[DataMember]
		public double Cost { get; set; }

		[DataMember]
		public WeldTypeCode WeldType { get; set; }

		/// <summary>
		/// Thickness of the welded plate (butt welds).
		/// </summary>
		[DataMember]
		public double PlateThickness { get; set; }

		/// <summary>
		/// Throat thickness of a fillet weld.
		/// </summary>
		[DataMember]
		public double ThroatThickness { get; set; }

		/// <summary>
		/// Leg size of a fillet weld.
		/// </summary>
		[DataMember]
		public double LegSize { get; set; }
	}
}
