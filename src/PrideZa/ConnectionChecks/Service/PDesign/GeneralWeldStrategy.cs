/*
 * Pre-designs the welds that belong to one operation. Each weld whose OperationId matches the
 * parameter's is sized with the minimum-throat-to-plate approach under stress loading, and the
 * largest size is kept. In weld autodesign a plate edge is chosen, and its welds and check results
 * are passed to the supplied callback. PrepareCommandData must run before the other overrides,
 * because they read generalWeldParam.
 */
using CI;
using CI.ApplicationSettings.PreDesign;
using CI.Math;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks.Service.PDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	public class GeneralWeldStrategy : PDStrategyBase<GeneralWeldData, IGeneralWeldParam>
	{
		/// <summary>
		/// Set by PrepareCommandData; the "as" cast leaves it null when the input parameter is of
		/// another type.
		/// </summary>
		private IGeneralWeldParam generalWeldParam;
		public GeneralWeldStrategy(IPDSettings pDSettings) : base(pDSettings) { }

		protected override void PrepareCommandData(IPDInput pDInput)
		{
			generalWeldParam = pDInput.Parameter as IGeneralWeldParam;
		}

		protected override GeneralWeldData CalculateInitDesignEquations(GeneralWeldData newGeneralWeldData, IPDInput pDInput)
		{
			return newGeneralWeldData;
		}

		protected override GeneralWeldData CalculatePreDesignEquations(GeneralWeldData newGeneralWeldData, IPDInput pDInput)
		{
			// Deferred query, so it is evaluated once by Any and again by the foreach.
			var welds = pDInput.ConnectionModel.Welds.Values.Where(w => w.OperationId == generalWeldParam.OperationId);

			if (welds.Any())
			{
				// A weld replaces the running maximum only when it is larger by more than 1e-10.
				// If no weld gives a size above 0, the size stays 0 and matName stays empty.
				double maxSize = 0;
				string matName = "";
				foreach (var weld in welds)
				{
					var checkRes = WeldStrategy.WeldPreDesignAlgoritmus(weld, pDSettings, pDInput.CodeType, WeldDesignApproach.MinThroatToPlate, WeldLoadType.StressLd, double.NaN, null);
					var size = checkRes.Value;
					// For sizes 4, 6 and 6 mm, maxSize ends at 6. The material comes from the
					// first 6 mm weld, because an equal size is not greater.
					if (Extension.IsGreater(size, maxSize, 1e-10))
					{
						maxSize = size;
						matName = StrategyHelper.GetWeldWorstMaterialName(weld, out var _);
					}
				}
				newGeneralWeldData.Weld.Size = maxSize;
				// A material name that is already set is kept, and only an empty one takes the
				// worst material found.
				if (String.IsNullOrEmpty(newGeneralWeldData.Weld.WeldMaterialName))
				{
					newGeneralWeldData.Weld.WeldMaterialName = matName;
				}
			}
			return newGeneralWeldData;
		}

		protected override GeneralWeldData CalculateWeldsAutodesign(GeneralWeldData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
		{
			IPlate plateEdge = null;
			// find connected plates
			if (generalWeldParam.WeldPlacement == GeneralWeldPlacement.ToConnectionPlt)
			{
				// whether user selected plate edge
				if (generalWeldParam.WeldedPlateEdge != null)
				{
					plateEdge = generalWeldParam.WeldedPlateEdge;
				}
				else
				{
					// With no edge chosen by the user, the thickest plate of the welded member
					// edge is used.
					plateEdge = generalWeldParam.WeldedMemberEdge.Plates.Values.MaxByOrDefault(p => p.Thickness);
				}
			}

			// For any placement other than ToConnectionPlt, plateEdge stays null, so the callback
			// is skipped and commandData is returned unchanged.
			if (plateEdge != null)
			{
				var checksResult = GetWeldChecksOfPlate(pDInput, plateEdge);

				// weld AD
				var welds = GetWeldsByParam(plateEdge.MyWelds, commandData.Weld, pDInput);
				weldsAutodesignAction(welds, checksResult, commandData.Weld, pDInput);
			}

			return commandData;
		}
	}
}
