namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
	/// <summary>
	/// Base of a cost estimation item
	/// </summary>
	public interface ICostEstimationItemBase
	{
		/// <summary>
		/// Identifies a cost item among the estimation results.
		/// </summary>
		int UniqueId { get; set; }

		double UnitCost { get; set; }

		/// <summary>
		/// Cost is held as a separate settable value and is not computed here from UnitCost and
		/// TotalWeight.
		/// </summary>
		double Cost { get; set; }

		double TotalWeight { get; set; }

		string Name { get; set; }
	}
}
