/*
 * Pre-design strategy for cleat commands that changes data only through weld autodesign; the init
 * and pre-design steps return it unchanged. PrepareCommandData caches the cleat parameter, whose
 * operation id the weld step needs, so it must run first.
 */
using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionChecks.Service.PDesign;

/// <summary>
/// PD <see cref="IPredesignStrategy"/> for element command - <see cref="CleatData"/>
/// </summary>
public class CleatStrategy : PDStrategyBase<CleatData,ICleatParam>
{
    #region Private fields
	private ICleatParam cleatParam;
	#endregion
    #region Constructors
	public CleatStrategy(IPDSettings pDSettings)
		: base(pDSettings)
	{
	}
	#endregion

	protected override void PrepareCommandData(IPDInput pDInput)
	{
		this.cleatParam = pDInput.Parameter as ICleatParam;
	}

	/// <summary>
	/// Calculate pre-design equations
	/// </summary>
	/// <param name="newCleatData">Command data - used as in out parameter</param>
	/// <param name="pDInput">Pre-design input</param>
	/// <returns>Updated command data - the 'newCleatData' object returned after calculation</returns>
	protected override CleatData CalculateInitDesignEquations(CleatData newCleatData, IPDInput pDInput)
	{
		// No initial values are set for cleats; the data passes through unchanged.
		return newCleatData;
	}

	protected override CleatData CalculatePreDesignEquations(CleatData newCleatData, IPDInput pDInput)
    {
		return newCleatData;
    }

	protected override CleatData CalculateWeldsAutodesign(CleatData commandData, IPDInput pDInput, System.Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
	{
		// Thickest plate of each cleat weld plate type for this operation; either can be null and
		// is then skipped on its own.
		var plateWeldsof2 = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, cleatParam.OperationId, ConnectionPartType.CleatWeldPlate2);
		var plateWeldsof1 = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, cleatParam.OperationId, ConnectionPartType.CleatWeldPlate1);

		if (plateWeldsof2 != null)
		{
			// Welds of the second plate are matched against Weld2 and those of the first against
			// Weld, each with the checks of its own plate.
			var weldChecks = GetWeldChecksOfPlate(pDInput, plateWeldsof2);
			var weldsByParam2 = GetWeldsByParam(plateWeldsof2.MyWelds, commandData.Weld2, pDInput);
			weldsAutodesignAction(weldsByParam2, weldChecks, commandData.Weld2, pDInput);
		}

		if (plateWeldsof1 != null)
		{
			var weldChecks = GetWeldChecksOfPlate(pDInput, plateWeldsof1);
			var weldsByParam = GetWeldsByParam(plateWeldsof1.MyWelds, commandData.Weld, pDInput);
			weldsAutodesignAction(weldsByParam, weldChecks, commandData.Weld, pDInput);
		}
		return commandData;
	}
}
