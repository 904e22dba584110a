using System.IO;
using System.Runtime.Serialization;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionCalculator.FireDesign;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class FireTemperatureCalculationDataTests
    {
        private static PlateCheckResData RoundTrip(FireTemperatureCalculationData data)
        {
            var serializer = new DataContractSerializer(typeof(PlateCheckResData));
            using var stream = new MemoryStream();
            serializer.WriteObject(stream, new PlateCheckResData { FireTemperatureCalculationData = data });
            stream.Position = 0;
            return (PlateCheckResData)serializer.ReadObject(stream);
        }

        // a plate result carries the fire-temperature data under its base type; the known types
        // bring back the variant the report picks its formulas by, with every value
        [Fact]
        public void PlateResultKeepsTheFireDataVariantAndItsValues()
        {
            var unprotected = (FireTemperatureCalculationDataENUnprotected)RoundTrip(
                new FireTemperatureCalculationDataENUnprotected(30, 5, 20.0, 841.8, 0.5, 600.0, 7850.0, 1.2, 0.9, 150.0)).FireTemperatureCalculationData;
            Assert.Equal(new double[] { 30, 5, 20.0, 841.8, 0.5, 600.0, 7850.0, 1.2, 0.9, 150.0 }, new[]
            {
                unprotected.TotalExposureTime, unprotected.TimeInterval, unprotected.InitTemperature, unprotected.FireTemperature,
                unprotected.TemperatureIncrease, unprotected.SpecificHeatSteel, unprotected.UnitMass, unprotected.NetHeatFluxPerUnitArea,
                unprotected.ShadowEffectCorrectionFactor, unprotected.SectionFactor,
            });

            var isProtected = Assert.IsType<FireTemperatureCalculationDataENProtected>(RoundTrip(
                new FireTemperatureCalculationDataENProtected(60, 10, 20.0, 945.3, 0.3)).FireTemperatureCalculationData);
            Assert.Equal(new double[] { 60, 10, 20.0, 945.3, 0.3 }, new[]
            {
                isProtected.TotalExposureTime, isProtected.TimeInterval, isProtected.InitTemperature, isProtected.FireTemperature, isProtected.TemperatureIncrease,
            });
        }
    }
}
