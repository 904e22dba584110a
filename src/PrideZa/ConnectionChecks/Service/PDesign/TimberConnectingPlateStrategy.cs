/*
 * Pre-design strategy for timber connecting plates. It keeps the parameter taken from the input,
 * then looks up a plate under its operation id for four part types in turn: gusset plate, lid,
 * inserted plate and tongue plate. For each plate found it passes the matching weld groups of the
 * command data, with that plate's weld check results, to a caller-supplied weld autodesign action.
 * A part with no plate is skipped without affecting the rest.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.CommandProperties;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Strategy class to do prepare all data needed for new standard check with Pre-Design.
    /// </summary>
    public class TimberConnectingPlateStrategy : PDStrategyBase<TimberConnectingPlateData, ITimberConnectingPlateParam>
    {
        /// <summary>
        /// Assigned in PrepareCommandData and read for its OperationId in each GetThickestPlate
        /// call, so it must be non-null before weld autodesign runs.
        /// </summary>
        private ITimberConnectingPlateParam timberConnPlateParam;

        public TimberConnectingPlateStrategy(IPDSettings pDSettings)
            : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // The as cast leaves the field null if the parameter has another type.
            timberConnPlateParam = pDInput.Parameter as ITimberConnectingPlateParam;
        }

        protected override TimberConnectingPlateData CalculateWeldsAutodesign(TimberConnectingPlateData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // The part type narrows the search; a null result skips this part's weld step.
            var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, timberConnPlateParam.OperationId, ConnectionPartType.GussetPlate);

            if (plate != null)
            {
                // Check results are read per plate, so each block fetches its own.
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.NewGussetPlateWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.NewGussetPlateWeld, pDInput);
            }

            // The plate variable is reused; each lookup is independent of whether the previous one
            // found a plate.
            plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, timberConnPlateParam.OperationId, ConnectionPartType.Lid);

            if (plate != null)
            {
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.LidWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.LidWeld, pDInput);
            }


            plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, timberConnPlateParam.OperationId, ConnectionPartType.InsertedPlateI);

            if (plate != null)
            {
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.InsertedPlateToLidWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.InsertedPlateToLidWeld, pDInput);
            }

            // The tongue plate carries two weld groups, Weld and TonguePlateToLidWeld, both
            // autodesigned against the same check results.
            plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, timberConnPlateParam.OperationId, ConnectionPartType.TonguePlate);

            if (plate != null)
            {
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.Weld, pDInput);

                weldsById = GetWeldsByParam(plate.MyWelds, commandData.TonguePlateToLidWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.TonguePlateToLidWeld, pDInput);
            }

            // Returns the received instance even when no plate was found for any part type.
            return commandData;
        }
    }
}
