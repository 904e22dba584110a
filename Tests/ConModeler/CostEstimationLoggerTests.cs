using System;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using Xunit;

namespace Tests.ConModeler
{
    public class CostEstimationLoggerTests
    {
        // the log keeps one line an element, named by its first report, with each kind of fault once
        // (the texts are the resource keys here, as the resources carry their key names)
        [Fact]
        public void FaultsOfAnElementShareOneLine()
        {
            var log = new CostEstimationLogger();

            log.AppendError(5, "P5", CostEstimationPart.Plate, CostEstimationErrorType.Material);
            log.AppendError(7, "B7", CostEstimationPart.Bolt, CostEstimationErrorType.Geometry);
            log.AppendError(5, "other", CostEstimationPart.Weld, CostEstimationErrorType.Material);
            log.AppendError(5, "P5", CostEstimationPart.Plate, CostEstimationErrorType.UnitCost);

            Assert.Equal(
                "\t Plate P5: CostEstimationInfoMsgMaterialMissingCostEstimationInfoMsgUnitCostMissing" + Environment.NewLine +
                "\t Bolt B7: CostEstimationInfoMsgGeometryErrors" + Environment.NewLine,
                log.GetErrorLog());
        }
    }
}
