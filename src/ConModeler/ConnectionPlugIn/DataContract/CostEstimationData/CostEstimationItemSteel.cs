using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
	/// <summary>
	/// Estimated cost of the steel of one plate of a connection.
	/// </summary>
	[Serializable]
	[DataContract]
	public class CostEstimationItemSteel : ICostEstimationItemBase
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
	}
}
