/*
 * Runs weld autodesign for an end plate connection. For each of three part types (beam flange,
 * plate and stiffener), it takes the thickest plate made by the parameter's operation and passes
 * that plate's welds to a caller-supplied action. Each weld group is handled in its own action
 * call. It relies on PrepareCommandData having stored the parameter whose OperationId filters the
 * plates.
 */
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	public class EndPlateOnFlangesStrategy : PDStrategyBase<EndPlateOnFlangesData, IEndPlateOnFlangesParam>
	{
		/// <summary>
		/// Set by PrepareCommandData and read for its OperationId during weld autodesign.
		/// </summary>
		IEndPlateOnFlangesParam param;

		public EndPlateOnFlangesStrategy(CI.ApplicationSettings.PreDesign.IPDSettings pDSettings) : base(pDSettings)
		{
		}

		protected override void PrepareCommandData(IPDInput pDInput)
		{
			// The as cast gives null, not an exception, when the input carries a different
			// parameter type.
			this.param = pDInput.Parameter as IEndPlateOnFlangesParam;
		}

		protected override EndPlateOnFlangesData CalculateWeldsAutodesign(
			EndPlateOnFlangesData commandData, IPDInput pDInput,
			Action<IEnumerable<IWeld>, IDictionary<int, PrideZa.ConnectionBasicTypes.IBaseCheckResData>,
					WeldData,
					IPDInput> weldsAutodesignAction)
		{
			// The check results of this one plate are reused for both the flange and the member
			// weld groups.
			IPlate thickestPlateFlanges = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, this.param.OperationId, ConnectionPartType.BeamFlange);
			if (thickestPlateFlanges != null)
			{
				var species = GetWeldChecksOfPlate(pDInput, thickestPlateFlanges);
				var welds = GetWeldsByParam(thickestPlateFlanges.MyWelds, commandData.MemberFlangesWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.MemberFlangesWeld, pDInput);
				welds = GetWeldsByParam(thickestPlateFlanges.MyWelds, commandData.MemberWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.MemberWeld, pDInput);
			}
			// The web plate is sized for three groups, so the flange and member weld settings can
			// act on welds of two plates.
			IPlate thickestPlateWeb = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, this.param.OperationId, ConnectionPartType.Plate);
			if (thickestPlateWeb != null)
			{
				var species = GetWeldChecksOfPlate(pDInput, thickestPlateWeb);
				var welds = GetWeldsByParam(thickestPlateWeb.MyWelds, commandData.MemberFlangesWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.MemberFlangesWeld, pDInput);
				welds = GetWeldsByParam(thickestPlateWeb.MyWelds, commandData.MemberWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.MemberWeld, pDInput);
				welds = GetWeldsByParam(thickestPlateWeb.MyWelds, commandData.PlateWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.PlateWeld, pDInput);
			}
			// A part type with no plate for this operation is skipped without error.
			IPlate thickestPlateStiffener = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, this.param.OperationId, ConnectionPartType.Stiffener);
			if (thickestPlateStiffener != null)
			{
				var species = GetWeldChecksOfPlate(pDInput, thickestPlateStiffener);
				var welds = GetWeldsByParam(thickestPlateStiffener.MyWelds, commandData.StiffenerWeld, pDInput);
				weldsAutodesignAction.Invoke(welds, species, commandData.StiffenerWeld, pDInput);
			}
			// Returns the same instance that was passed in.
			return commandData;
		}
	}
}
