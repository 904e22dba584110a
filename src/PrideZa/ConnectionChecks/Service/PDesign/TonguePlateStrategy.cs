/*
 * Pre-design strategy for tongue plates. Using the operation id of the parameter kept from the
 * input, it looks up a gusset plate, a tongue plate and a lid in turn. For each plate found, it
 * passes that plate's weld groups from the command data, with its weld check results, to a
 * caller-supplied autodesign action.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Strategy class to do prepare all data needed for new standard check with Pre-Design.
    /// </summary>
    public class TonguePlateStrategy : PDStrategyBase<TonguePlateData, ITonguePlateParam>
    {
        /// <summary>
        /// Filled by PrepareCommandData and needed non-null by CalculateWeldsAutodesign, which
        /// reads its OperationId three times.
        /// </summary>
        private ITonguePlateParam param;

        public TonguePlateStrategy(IPDSettings pDSettings)
            : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // The as cast gives null rather than an exception if the parameter has another type.
            param = pDInput.Parameter as ITonguePlateParam;
        }

        protected override TonguePlateData CalculateWeldsAutodesign(TonguePlateData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, param.OperationId, ConnectionPartType.GussetPlate);

            if (plate != null)
            {
                // Check results come from this plate only and are passed along with the welds
                // selected for it.
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.PlateWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.PlateWeld, pDInput);
            }

            // A missing gusset plate does not stop the tongue plate and lid lookups.
            plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, param.OperationId, ConnectionPartType.TonguePlate);

            if (plate != null)
            {
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.Weld, pDInput);

                // Second group on the same tongue plate, reusing the check results fetched above.
                weldsById = GetWeldsByParam(plate.MyWelds, commandData.TonguePlateWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.TonguePlateWeld, pDInput);
            }

            plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, param.OperationId, ConnectionPartType.Lid);

            if (plate != null)
            {
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.LidWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.LidWeld, pDInput);
            }

            // Same object that was passed in; no copy is made.
            return commandData;
        }
    }
}
