using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
	/// <summary>
	/// Estimated cost of a connection: the items of each kind, the hole drilling, the total and the
	/// log of what could not be priced.
	/// </summary>
	[Serializable]
	[DataContract]
	public class CostEstimationResults
	{
		[DataMember]
		public List<CostEstimationItemSteel> SteelCosts { get; set; } = new List<CostEstimationItemSteel>();

		[DataMember]
		public List<CostEstimationItemBolt> BoltCosts { get; set; } = new List<CostEstimationItemBolt>();

		[DataMember]
		public List<CostEstimationItemWeld> FilletWeldCosts { get; set; } = new List<CostEstimationItemWeld>();

		[DataMember]
		public List<CostEstimationItemWeld> ButtWeldCosts { get; set; } = new List<CostEstimationItemWeld>();

		[DataMember]
		public List<CostEstimationItemWeld> PJPWeldCosts { get; set; } = new List<CostEstimationItemWeld>();

		[DataMember]
		public double HoleDrillingCost { get; set; }

		[DataMember]
		public double TotalEstimatedCost { get; set; }

		[DataMember]
		public string LogMessage { get; set; }
	}
}
