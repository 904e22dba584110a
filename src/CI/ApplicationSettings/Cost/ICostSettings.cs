using System.Collections.Generic;

namespace CI.ApplicationSettings.Cost
{
	/// <summary>
	/// Unit costs of the cost estimation of a connection (SettingsType.CostSettings).
	/// </summary>
	public interface ICostSettings
	{
		/// <summary>Cost of steel parts, one item a material (Title is the material name).</summary>
		IList<CostItem> SteelPartsCost { get; }

		/// <summary>Cost of fillet welds, one item a weld size (Title holds the size).</summary>
		IList<CostItem> FilletWeldsCost { get; }

		/// <summary>Cost of butt welds, one item a plate thickness (Title holds the thickness).</summary>
		IList<CostItem> ButtWeldsCost { get; }

		/// <summary>Cost of bolts, one group a bolt grade (items by diameter in MetaData).</summary>
		List<CostItemsGroup> BoltGradesCost { get; }

		bool AssumeDoubleBevelWeldsForThickPlates { get; }

		double ButtWeldPlateThicknessLowerLimit { get; }

		/// <summary>Cost of drilling the holes as a share of the bolt costs.</summary>
		double HoleDrillCostEstimationPercentage { get; }
	}
}
