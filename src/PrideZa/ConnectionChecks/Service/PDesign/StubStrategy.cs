/*
 * Pre-design strategy for a beam segment stub. It keeps the stub parameter taken from the input,
 * then finds a plate by that parameter's operation id. For that plate it hands two weld groups of
 * the command data to a caller-supplied weld autodesign action.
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
    public class StubStrategy : PDStrategyBase<BeamSegmentStubData, IBeamSegmentStubParam>
    {
        /// <summary>
        /// Set by PrepareCommandData and read for its OperationId in CalculateWeldsAutodesign, so
        /// it must be non-null by then.
        /// </summary>
        private IBeamSegmentStubParam param;

        public StubStrategy(IPDSettings pDSettings)
            : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // The as cast yields null instead of throwing when the parameter is of another type.
            param = pDInput.Parameter as IBeamSegmentStubParam;
        }

        protected override BeamSegmentStubData CalculateWeldsAutodesign(BeamSegmentStubData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // No part type is given, so the plate is chosen by operation id alone; a null result
            // skips all weld steps.
            var plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, param.OperationId);

            if (plate != null)
            {
                // Fetched once and shared by both weld groups below.
                var weldCheckResults = GetWeldChecksOfPlate(pDInput, plate);

                var weldsById = GetWeldsByParam(plate.MyWelds, commandData.Plate2Plate.Weld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.Plate2Plate.Weld, pDInput);

                weldsById = GetWeldsByParam(plate.MyWelds, commandData.Plate2Plate.FlangesWeld, pDInput);
                weldsAutodesignAction(weldsById, weldCheckResults, commandData.Plate2Plate.FlangesWeld, pDInput);
            }

            // Same instance as received; no new data object is built.
            return commandData;
        }
    }
}
