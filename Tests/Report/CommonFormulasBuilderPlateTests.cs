using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using SyneLin.ConnectionCalculator.FireDesign;
using Xunit;

namespace Tests.Report
{
    public class CommonFormulasBuilderPlateTests
    {
        // EN plate fire report: protected steelwork gets no temperature derivation (empty block);
        // temperature data of no known kind (here none) is refused
        [Fact]
        public void ProtectedSteelHasNoTemperatureBlockAndUnknownDataIsRefused()
        {
            var plate = new PlateCheckResData { FireTemperatureCalculationData = new FireTemperatureCalculationDataENProtected(1800, 5, 20, 600, 3) };
            Assert.Equal(string.Empty, new CommonFormulasBuilderPlate(plate, null, null).GetFireTemperatureCalculationFormula());

            plate.FireTemperatureCalculationData = null;
            Assert.Throws<NotImplementedException>(() => new CommonFormulasBuilderPlate(plate, null, null).GetFireTemperatureCalculationFormula());
        }
    }
}
