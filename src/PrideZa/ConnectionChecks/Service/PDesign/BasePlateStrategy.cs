/*
 * Fills initial pre-design values of a base-plate command and autodesigns its welds.
 * PrepareCommandData caches the parameter and its column, which the init step reads to choose the
 * plate size method and weld type, so it has to run first. Lengths follow the preferred rounding:
 * IS values are built from an inch of 0.0254, others are fixed numbers. The pre-design step leaves
 * the data unchanged. Weld autodesign runs on the thickest base plate of the operation, for four
 * weld parameters in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionChecks.Service.PDesign;

/// <summary>
/// PD <see cref="IPredesignStrategy"/> for Base plate command - <see cref="BasePlateData"/>
/// </summary>
public class BasePlateStrategy : PDStrategyBase<BasePlateData, IBasePlateParam>
{
	private IBasePlateParam basePlateParam;
	private IConnectedBeam column;
	#region Constructors
	public BasePlateStrategy(IPDSettings pDSettings) 
		: base(pDSettings)
	{
	}

	#endregion

	protected override void PrepareCommandData(IPDInput pDInput)
	{
		this.basePlateParam = pDInput.Parameter as IBasePlateParam;
		this.column = basePlateParam.Column;
	}

	/// <summary>
	/// Calculate pre-design equations
	/// </summary>
	/// <param name="newBasePlateData">Command data - used as in out parameter</param>
	/// <param name="pDInput">Pre-design input</param>
	/// <returns>
	/// Updated command data - the 'newBasePlateData' object returned after calculation
	/// </returns>
	protected override BasePlateData CalculateInitDesignEquations(BasePlateData newBasePlateData, IPDInput pDInput)
	{
		bool isIS = pDSettings.PreferredRounding == PreferredRounding.IS;

		newBasePlateData.PlateSizeMethod = column.IsTube() ? PlateSizeMethodTypes.AppearanceTubularSpecialSize : PlateSizeMethodTypes.AppearanceIBeamSpecialSize;

		newBasePlateData.Orientation = ItemOrientation.Global;

		// Diameter of the first connector grid tied to the fastening parameter, or null when none
		// matches.
		var diameter = pDInput.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(g => ((IConnectionPart)g).Parameters == basePlateParam.Fastening)?.FastenerProperties.Diameter;

		// Multiplication binds before ??, so a null diameter keeps the current anchor length; a
		// diameter of 0.02 gives 0.2.
		newBasePlateData.Fastening.AnchorLength = 10 * diameter ?? newBasePlateData.Fastening.AnchorLength;

		// Hollow sections get overlap welds and other columns get butt welds, for both the plate
		// weld and the flange weld.
		newBasePlateData.Weld.WeldType = newBasePlateData.FlangesWeld.WeldType = column.IsHollowSection() ? WeldTypeCode.Overlap : WeldTypeCode.Butt;

		double inch = 0.0254;

		// Offsets are 0.1016 for IS (4 × 0.0254) and 0.1 otherwise; the outer radius is 0.254 or
		// 0.25.
		double valueAllDir = pDSettings.PreferredRounding == PreferredRounding.IS ? 4.0 * inch : 0.1;
		newBasePlateData.OffsetLeft = newBasePlateData.OffsetRight = newBasePlateData.OffsetTop = newBasePlateData.OffsetBottom = valueAllDir;
		newBasePlateData.OuterRadius = (pDSettings.PreferredRounding == PreferredRounding.IS) ? 10 * inch : 0.25;

		// One group with value 0.0508 (IS) or 0.05 and count 1, used for rows and columns in both
		// directions.
		var list_Value_Count = new List<ValueCount>();
		if (isIS)
		{
			list_Value_Count.Add(ValueCount.Create(2.0 * inch, 1));
		}
		else
		{
			list_Value_Count.Add(ValueCount.Create(0.05, 1));
		}

		newBasePlateData.Fastening.Rows = NumberGroups.Create(list_Value_Count);
		newBasePlateData.Fastening.RowsNegative = NumberGroups.Create(list_Value_Count);
		newBasePlateData.Fastening.Cols = NumberGroups.Create(list_Value_Count);
		newBasePlateData.Fastening.ColsNegative = NumberGroups.Create(list_Value_Count);

		// The block offset is stored as text, unlike the numeric height (0.635 for IS, else 0.6)
		// and mortar thickness (0.0508 or 0.03).
		newBasePlateData.FoundationBlockOffset = (isIS) ? "0.2032" : "0.200";
		newBasePlateData.FoundationBlockHeight = (isIS) ? 25.0 * inch : 0.6;
		newBasePlateData.ShearForceTransfer = ShearForceTransferMethods.FrictionBasePlateFoundation;
		newBasePlateData.BasePlateContact = BasePlateContactType.ConnPartConnPart;
		newBasePlateData.MortarJointThickness = isIS ? 2.0 * inch : 0.03;

		return newBasePlateData;
	}

	protected override BasePlateData CalculatePreDesignEquations(BasePlateData newBasePlateData, IPDInput pDInput)
	{
		return newBasePlateData;
	}

	protected override BasePlateData CalculateWeldsAutodesign(BasePlateData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
	{
		var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, basePlateParam.OperationId, ConnectionPartType.BasePlate);
		if (plate != null)
		{
			// The plate's weld checks are fetched once and shared by all four calls; each call
			// filters the plate's welds by its own weld data, which it also passes on.
			var weldChecks = GetWeldChecksOfPlate(pDInput, plate);
			var weldsByParam = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.Weld, pDInput);

			weldsByParam = GetWeldsByParam(plate.MyWelds, commandData.FlangesWeld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.FlangesWeld, pDInput);

			weldsByParam = GetWeldsByParam(plate.MyWelds, commandData.ShearLugFlangesWeld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.ShearLugFlangesWeld, pDInput);

			weldsByParam = GetWeldsByParam(plate.MyWelds, commandData.ShearLugWebsWeld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.ShearLugWebsWeld, pDInput);
		}
		return commandData;
	}
}
