/*
 * Pre-designs an added-member command. PrepareCommandData caches the command parameter and its
 * member and plate from the input. The later steps read that cache, so it must run before them.
 * CalculateInitDesignEquations sets both member lengths to one rounding-dependent value.
 * CalculatePreDesignEquations sizes the weld linked to the parameter and may pick its material.
 * CalculateWeldsAutodesign passes the welds of the operation's thickest plate to a caller-supplied
 * autodesign action.
 */
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionChecks.Service.PDesign;

/// <summary>
/// PD <see cref="IPredesignStrategy"/> for added member command - <see cref="AddedMemberData"/>
/// </summary>
public class AddedMemberStrategy : PDStrategyBase<AddedMemberData, IAddedMemberParam>
{
	private IAddedMemberParam addedMemberParam;

	/// <summary>
	/// Rounding precisions for plates, bolt grids, plate thickness and welds, copied from the
	/// settings once at construction.
	/// </summary>
	private readonly double roundPlate;
	private readonly double roundGrid;
	private readonly double roundThickness;
	private readonly double roundWeld;

	private IConnectedBeam locMember;
	private IConnectionPart locPlate;
	#region Constructors
	public AddedMemberStrategy(IPDSettings pDSettings) 
		: base(pDSettings)
	{
		this.roundPlate = pDSettings.PrecisionRoundingPlate;
		this.roundGrid = pDSettings.PrecisionRoundingBoltGrid;
		this.roundThickness = pDSettings.PrecisionRoundingPltThickness;
		this.roundWeld = pDSettings.PrecisionRoundingWeld;
	}

	#endregion

	#region Protected methods

	protected override void PrepareCommandData(IPDInput pDInput)
	{
		this.addedMemberParam = pDInput.Parameter as IAddedMemberParam;
		this.locMember = addedMemberParam.LocMember;
		this.locPlate = addedMemberParam.LocPlate;
	}

	/// <summary>
	/// Calculate pre-design equations
	/// </summary>
	/// <param name="newAddedMemberData">Command data - used as in out parameter</param>
	/// <param name="pDInput">Pre-design input</param>
	/// <returns>Updated command data - the 'newAddedMemberData' object returned after calculation</returns>
	protected override AddedMemberData CalculateInitDesignEquations(AddedMemberData newAddedMemberData, IPDInput pDInput)
	{
		#region AddedMemberLen1, AddedMemberLen2

		double inch = 0.0254;

		// IS rounding gives 4 × 0.0254 = 0.1016 and any other rounding gives 0.1; the same value
		// goes to both lengths.
		double memberLen1and2 = pDSettings.PreferredRounding == PreferredRounding.IS ? 4.0 * inch : 0.1;
		newAddedMemberData.AddedMemberLen1 = newAddedMemberData.AddedMemberLen2 = memberLen1and2;

		#endregion

		return newAddedMemberData;
	}

	protected override AddedMemberData CalculatePreDesignEquations(AddedMemberData newAddedMemberData, IPDInput pDInput)
	{
		IDictionary<int, IWeld> welds = pDInput.ConnectionModel.Welds;
		// Selects the welds whose Parameters equal the command's weld parameter; only the first
		// match is designed below.
		List<IWeld> parWelds = welds?.Values?.Where(w => ((IConnectionPart)w).Parameters == addedMemberParam?.Weld)?.ToList();
		if (parWelds.Count > 0)
		{
			IWeld weld = parWelds[0];

			// The material name is filled only when the code uses automatic welds and no name is
			// set yet, so a name already present is kept.
			if (pDInput.CodeType.UsesAutomaticWeld() && string.IsNullOrEmpty(newAddedMemberData.Weld.WeldMaterialName))
			{
				newAddedMemberData.Weld.WeldMaterialName = StrategyHelper.GetWeldWorstMaterialName(weld, out var material);
				if (material != null)
					weld.Material = material;
			}

			double? size = WeldStrategy.WeldPreDesignAlgoritmus(weld, pDSettings, pDInput.CodeType);
			// A null size from the algorithm keeps the previous weld size.
			newAddedMemberData.Weld.Size = size ?? newAddedMemberData.Weld.Size;
		}

		return newAddedMemberData;
	}

	protected override AddedMemberData CalculateWeldsAutodesign(AddedMemberData commandData, IPDInput pDInput, System.Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
	{
		// Null when the operation has no matching plate; then no weld is designed and the data is
		// returned unchanged.
		var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, addedMemberParam.OperationId);
		if (plate != null)
		{
			var weldChecks = GetWeldChecksOfPlate(pDInput, plate);
			var weldsByParam = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.Weld, pDInput);
		}
		return commandData;
	}

	#endregion
}
