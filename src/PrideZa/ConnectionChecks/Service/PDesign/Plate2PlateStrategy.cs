/*
 * Pre-designs a plate-to-plate connection by reusing end-plate design logic. It takes the first
 * connector grid for the operation, derives bolt spacings and resistances from the fastening, and
 * finds a welded plate whose supporting beam has an accepted cross-section. For that plate it
 * fills a temporary end-plate record and copies thickness, bolt layout, weld sizes and offsets
 * into the result. The other overrides read the param field, which is set only in
 * PrepareCommandData. Weld autodesign runs on the thickest plate for the operation, first for the
 * main weld and then for the flange weld.
 */
using CI.ApplicationSettings.CodeCommon.Connection;
using CI.ApplicationSettings.PreDesign;
using CI.BasicTypes;
using CI.BasicTypes.Enums;
using Csts = CI.CrossSection;
using Dept = SyneLin.Connections.Model;
using DP = SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Model;
using PrideZa.ConnectionChecks;
using PrideZa.ConnectionChecks.Service.ConnectionLogic;
using PrideZa.ConnectionChecks.Service.PDesign;
using PrideZa.ConnectionChecks.Service.TestService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using DT =SyneLin.Connections.Data;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using PR = SyneLin.Connections.Data;
using CD = SyneLin.Connections.Data;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	public class Plate2PlateStrategy : PDStrategyBase<Plate2PlateData, IPlate2PlateParam>
	{
		private IPlate2PlateParam param;

		static readonly CrossSectionDimensions shearPlateSupportedCss = new CrossSectionDimensions { Widthes = CrossSectionTypeFilter.ISections, Heights = CrossSectionTypeFilter.IAllSections & ~CrossSectionTypeFilter.ICatalog };

		public Plate2PlateStrategy(IPDSettings pDSettings) : base(pDSettings)
		{

		}

		protected override void PrepareCommandData(IPDInput pDInput)
		{
			// The as cast yields null when the parameter is not an IPlate2PlateParam.
			param = pDInput.Parameter as IPlate2PlateParam;
		}

		protected override Plate2PlateData CalculateInitDesignEquations(Plate2PlateData newEndPlateData, IPDInput pDInput)
		{
			// Initial design leaves the data as it is.
			return newEndPlateData;
		}

		protected override Plate2PlateData CalculatePreDesignEquations(Plate2PlateData data, IPDInput pDInput)
		{
			// Take(1) limits the loop to the first grid of this operation, so if no grid matches,
			// the data comes back unchanged.
			foreach (var cg in pDInput.ConnectionModel.ConnectorGrids.Values
				.Where(cg => cg.OperationId == param.OperationId)
				.Take(1))
			{
				// Rib parts are left out, so bolt resistance is computed only from the plates the
				// bolts pass through.
				var plates = cg.ConnectedParts.Select(cp => cp.Plate).Where(pl => pl.PartType != Dept.ConnectionPartType.Rib).ToArray();

                var (rDist, rMax, cDist, cMax) = BoltStrategy.GetDistances(param.Fastening.GetConnectorProperties().Diameter, this.pDSettings);
                var (singleBoltResistance, groupResistance) = BoltStrategy.GetBoltResistance(param.Fastening, this.pDSettings, false, plates);

                // Only the first Plate part that has welds is used, and its first weld decides
                // which beam plate is the support.
                foreach (var plate in plates.Where(pl => pl.PartType == Dept.ConnectionPartType.Plate && pl.MyWelds.Count > 0).Take(1))
				{
					var supportingPlate = plate.MyWelds[0].ConnectedParts.OfType<Dept.IPlate>().FirstOrDefault(pl => pl.Assembly is Dept.IConnectedBeam);
					if (supportingPlate != null)
					{
						var assembly = supportingPlate.Assembly as Dept.IConnectedBeam;
						if (shearPlateSupportedCss.IsSupported(assembly.CrossSection))
						{

							// The end-plate design writes into this temporary record, and only the
							// fields below are copied back into data.
							var ep = new DP.EndPlateData
							{
								IsBackingPlate = false,
							};

							switch (pDInput.PDCustomParams.Category)
							{
								case Category.EndPlateRigid:
									// Both branches run the same rigid pre-design, and the final
									// flag is true only for the rigid category.
									EndPlateStrategy.PreDesignRigid(ep, this.pDSettings, pDInput, assembly, plate, rDist, rMax, cDist, cMax, (singleBoltResistance, groupResistance), true);
									break;
								// For a pinned category nothing is designed, so the data is
								// returned unchanged.
								case Category.EndPlatePin:
									return data;
								default:
									EndPlateStrategy.PreDesignRigid(ep, this.pDSettings, pDInput, assembly, plate, rDist, rMax, cDist, cMax, (singleBoltResistance, groupResistance), false);
									break;
							}

							data.Thickness = ep.Thickness;
							data.PlateSizeMethod = ep.PlateSizeMethod;
							// When the end-plate design produced no fastening, the rows and
							// columns are set to null instead of throwing.
							data.Fastening.Rows = ep.Fastening?.Rows;
							data.Fastening.RowsNegative = ep.Fastening?.RowsNegative;
							data.Fastening.Cols = ep.Fastening?.Cols;
							data.Fastening.ColsNegative = ep.Fastening?.ColsNegative;

							data.FlangesWeld.Size = ep.MemberFlangesWeld.Size;
							data.Weld.Size = ep.MemberWeld.Size;

							data.OffsetTop = ep.OffsetTop;

							data.OffsetLeft = ep.OffsetLeft;
							data.OffsetBottom = ep.OffsetBottom;
							data.OffsetRight = ep.OffsetRight;
						}
					}
				}
			}

			return data;
		}

		protected override Plate2PlateData CalculateWeldsAutodesign(Plate2PlateData commandData, IPDInput pDInput, Action<IEnumerable<Dept.IWeld>, IDictionary<int, IBaseCheckResData>, CD.WeldData, IPDInput> weldsAutodesignAction)
		{
			// Welds are designed on the thickest plate of this operation, and if there is none the
			// data comes back unchanged.
			var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, param.OperationId, null);
			if (plate != null)
			{
				var resMap = GetWeldChecksOfPlate(pDInput, plate);
				var welds = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);

				// The same check-result map serves both weld passes, which run main weld first and
				// flange weld second.
				weldsAutodesignAction(welds, resMap, commandData.Weld, pDInput);

				welds = GetWeldsByParam(plate.MyWelds, commandData.FlangesWeld, pDInput);
				weldsAutodesignAction(welds, resMap, commandData.FlangesWeld, pDInput);
			}
			
			return commandData;
		}
	}
}
