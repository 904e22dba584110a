/*
 * Autodesigns the welds of a cut plate operation, while the init and pre-design stages return the
 * data unchanged. PrepareCommandData must run first to store the cut parameter. When its modified
 * object is a plate, that plate supplies the welds and their checks to the autodesign action.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.ApplicationSettings.PreDesign;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using PrideZa.ConnectionBasicTypes;

    /// <summary>
    /// Predesign class implementation for <see cref="CutPlateData2"/> and <see cref="ICutPlateParam2"/>
    /// </summary>
    public class CutPlateStrategy : PDStrategyBase<CutPlateData2, ICutPlateParam2>
    {
        private ICutPlateParam2 cutPlateParam;

        public CutPlateStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            this.cutPlateParam = pDInput.Parameter as ICutPlateParam2;
        }

        protected override CutPlateData2 CalculateInitDesignEquations(CutPlateData2 newCutPlateData2, IPDInput pDInput)
        {
            return newCutPlateData2;
        }

        protected override CutPlateData2 CalculatePreDesignEquations(CutPlateData2 newCutPlateData2, IPDInput pDInput)
        {
            return newCutPlateData2;
        }

        /// <inheritdoc/>
        protected override CutPlateData2 CalculateWeldsAutodesign(CutPlateData2 commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // A modified object that is not a plate skips the autodesign, and the data is returned
            // as given.
            var cutPlate = this.cutPlateParam.ModifiedObject as IPlate;
            if (cutPlate != null)
            {
                var checksByWeldId = this.GetWeldChecksOfPlate(pDInput, cutPlate);
                // Only welds whose parameters match the command's weld data are designed, so the
                // plate's welds with other settings are left out.
                var filteredParamWelds = FilterWeldsWithSameParams(cutPlate.MyWelds.Where(we => we.Parameters is IWeldDataParam), commandData.Weld);
                weldsAutodesignAction(filteredParamWelds, checksByWeldId, commandData.Weld, pDInput);
            }

            return commandData;
        }

        /// <summary>
        /// Keeps the welds whose parameters equal the weld data in all seven fields: both offsets,
        /// intermittent gap and length, size, material name and type. Doubles are compared exactly,
        /// so a size of 0.005 does not match 0.0050000001. Welds whose parameters are not
        /// IWeldDataParam are dropped, and an empty input gives an empty list.
        /// </summary>
        private static IList<IWeld> FilterWeldsWithSameParams(IEnumerable<IWeld> filteredParamWelds, WeldData weldData)
        {
            var filteredWelds = new List<IWeld>();
            foreach (var weld in filteredParamWelds)
            {
                var weldParms = weld.Parameters as IWeldDataParam;
                if (weldParms != null &&
                    weldParms.BeginOffset == weldData.BeginOffset &&
                    weldParms.EndOffset == weldData.EndOffset &&
                    weldParms.IntermittentGap == weldData.IntermittentGap &&
                    weldParms.IntermittentLength == weldData.IntermittentLength &&
                    weldParms.Size == weldData.Size &&
                    weldParms.WeldMaterialName == weldData.WeldMaterialName &&
                    weldParms.WeldType == weldData.WeldType)
                {
                    filteredWelds.Add(weld);
                }
            }

            return filteredWelds;
        }
    }
}
