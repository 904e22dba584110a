/*
 * Builds the steel cost list from the connection's plates. Candidates are the plates in AllPlates
 * that pass the part type filter, plus every plate of beams that are neither structural nor solid.
 * Each candidate is priced by a PlateCostEstimator using the caller's services and logger. Null
 * plates and plates without material are logged and left out. UpdateTotalCost adds the sum of
 * steel costs to the running total after EstimateCost.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates
{
	public class PlateCostEstimatorsWrapper : ICostEstimator
	{
		private IConnectionModel connectionModel;

		public PlateCostEstimatorsWrapper(IConnectionModel connectionModel)
		{
			this.connectionModel = connectionModel;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService,
			IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			costEstimationResults.SteelCosts = new List<CostEstimationItemSteel>();
			foreach (var plate in GetCostEstimationRelevantPlates())
			{
				// The AllPlates filter already drops nulls, so this catches null entries from the
				// beam plate lists; all of them are logged under id 0.
				if (plate == null)
				{
					costEstimationLogger.AppendError(0, String.Empty, CostEstimationPart.Plate, CostEstimationErrorType.Object);
					continue;
				}

				// A plate without material is logged as a Material error under its id and gets no
				// cost item.
				if (plate.Material == null)
				{
					costEstimationLogger.AppendError(plate.UniqueId, plate.Name, CostEstimationPart.Plate, CostEstimationErrorType.Material);
					continue;
				}
				IItemCostEstimator plateCostEstimator = new PlateCostEstimator(plate, unitCostService, elementWeightService, costEstimationLogger);
				costEstimationResults.SteelCosts.Add((CostEstimationItemSteel) plateCostEstimator.GetResults());
			}
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			costEstimationResults.TotalEstimatedCost += costEstimationResults.SteelCosts.Sum(b => b.Cost);
		}

		private IList<IPlate> GetCostEstimationRelevantPlates()
		{
			// A plate stays only if it is non-null, does not belong to a solid beam, lacks the
			// SolidPlate flag, and has a part type that is not exactly one of the seven listed.
			// Because Equals compares whole values, a type that combines one of these with another
			// flag is kept.
			var structuralPlates = connectionModel.AllPlates.Values.Where(plate => 
				plate != null && 
				!IsPlateOfSolidBeam(plate) &&
				!plate.PartType.HasFlag(ConnectionPartType.SolidPlate)
				&& !(plate.PartType.Equals(ConnectionPartType.Plate)
				 || plate.PartType.Equals(ConnectionPartType.WeldBuildUp) 
				 || plate.PartType.Equals(ConnectionPartType.HiddenExtendedPlate) 
				 || plate.PartType.Equals(ConnectionPartType.Stiffener) 
				 || plate.PartType.Equals(ConnectionPartType.FabricationStiffener) 
				 || plate.PartType.Equals(ConnectionPartType.MultiPlate)
				 || plate.PartType.Equals(ConnectionPartType.Rib))).ToList();

			// Plates from non-structural beams are appended without passing the part type filter.
			structuralPlates.AddRange(GetOtherNonStructuralPlates());
			return structuralPlates;
		}

		private bool IsPlateOfSolidBeam(IPlate plate)
		{
			// A plate whose assembly is not a connected beam counts as not belonging to a solid
			// beam.
			return plate.Assembly is IConnectedBeam connectedBeam && connectedBeam.BeamType == BeamType.Solid;
		}

		private IList<IPlate> GetOtherNonStructuralPlates()
		{
			var nonStructuralPlates = new List<IPlate>();
			// Every beam type other than Structural and Solid is included here.
			var nonStructuralBeams = connectionModel.Beams.Values.Where(b => b.BeamType != BeamType.Structural && !(b.BeamType == BeamType.Solid));
			foreach (var nonStructuralBeam in nonStructuralBeams)
				nonStructuralPlates.AddRange(nonStructuralBeam.Plates.Values.ToList());
			return nonStructuralPlates;
		}
	}
}
