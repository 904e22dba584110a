/*
 * Handles a general plate operation where only weld autodesign is done. PrepareCommandData caches
 * the parameter, and CalculateWeldsAutodesign reads its operation id. It then selects the thickest
 * plate of that operation and passes its matching welds and check results to the caller-supplied
 * action.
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
    /// Represents GeneralPlateStrategy
    /// </summary>
    public class GeneralPlateStrategy : PDStrategyBase<GeneralPlateData, IGeneralPlateParam>
    {
        /// <summary>
        /// GeneralPlate parameters
        /// </summary>
        private IGeneralPlateParam generalPlateParam;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralPlateStrategy"/> class.
        /// </summary>
        /// <param name="pDSettings">pDSettings</param>
        public GeneralPlateStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        /// <inheritdoc/>
        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // Precondition: the parameter must be an IGeneralPlateParam, otherwise the field is
            // null and the later operation id read dereferences it.
            this.generalPlateParam = pDInput.Parameter as IGeneralPlateParam;
        }

        /// <inheritdoc/>
        protected override GeneralPlateData CalculateWeldsAutodesign(GeneralPlateData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // No part type filter is given, so any plate of the operation can be chosen. With no
            // plate, the data returns unchanged.
            IPlate plate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, this.generalPlateParam.OperationId);
            if (plate != null)
            {
                IDictionary<int, IBaseCheckResData> checkRes = GetWeldChecksOfPlate(pDInput, plate);
                var welds = GetWeldsByParam(plate.MyWelds, commandData.Weld, pDInput);
                weldsAutodesignAction(welds, checkRes, commandData.Weld, pDInput);
            }

            return commandData;
        }
    }
}
