/*
 * Holds the input values for a fire temperature calculation as immutable, serializable records. An
 * abstract base carries the exposure time, step and temperatures shared by both cases, and two
 * concrete types mark the protected or unprotected case, the latter adding five steel and section
 * values. Values are fixed in the constructors, and the data contract attributes let a serializer
 * write them and restore them through their private setters.
 */
using System.Runtime.Serialization;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    [DataContract]
    [KnownType(typeof(FireTemperatureCalculationDataENUnprotected))]
    [KnownType(typeof(FireTemperatureCalculationDataENProtected))]
    public abstract class FireTemperatureCalculationData
    {
        /// <summary>
        /// Only subclasses can call this constructor; each argument is stored as given with no
        /// range checks, so zero or negative times pass through unchanged.
        /// </summary>
        protected FireTemperatureCalculationData(int totalExposureTime, int timeInterval, double initTemperature, double fireTemperature, double temperatureIncrease)
        {
            this.TotalExposureTime = totalExposureTime;
            this.TimeInterval = timeInterval;
            this.InitTemperature = initTemperature;
            this.FireTemperature = fireTemperature;
            this.TemperatureIncrease = temperatureIncrease;
        }

        [DataMember]
        public int TotalExposureTime { get; private set; }

        [DataMember]
        public int TimeInterval { get; private set; }

        [DataMember]
        public double InitTemperature { get; private set; }   // θm,0 [°C]

        [DataMember]
        public double FireTemperature { get; private set; }   // θ2 [°C]

        [DataMember]
        public double TemperatureIncrease { get; private set; } // ß
    }



    [DataContract]
    public class FireTemperatureCalculationDataENProtected : FireTemperatureCalculationData
    {
        /// <summary>
        /// Adds no members, so its serialized form holds only the five base values, and the type
        /// itself marks the protected case.
        /// </summary>
        public FireTemperatureCalculationDataENProtected(
            int totalExposureTime,
            int timeInterval,
            double initTemperature,
            double fireTemperature,
            double temperatureIncrease)
            :
            base(totalExposureTime, timeInterval, initTemperature, fireTemperature, temperatureIncrease)
        {
            
        }

    }


    [DataContract]
    public class FireTemperatureCalculationDataENUnprotected : FireTemperatureCalculationData
    {
        /// <summary>
        /// Passes the shared values to the base and stores the other five unchecked.
        /// </summary>
        public FireTemperatureCalculationDataENUnprotected(
            int totalExposureTime,
            int timeInterval,
            double initTemperature,
            double fireTemperature,
            double temperatureIncrease,
            double specificHeatSteel,
            double unitMass,
            double netHeatFluxPerUnitArea,
            double shadowEffectCorrectionFactor,
            double sectionFactor)
            :
            base(totalExposureTime, timeInterval, initTemperature, fireTemperature, temperatureIncrease)
        {
            this.SpecificHeatSteel = specificHeatSteel;
            this.UnitMass = unitMass;
            this.NetHeatFluxPerUnitArea = netHeatFluxPerUnitArea;
            this.ShadowEffectCorrectionFactor = shadowEffectCorrectionFactor;
            this.SectionFactor = sectionFactor;
        }

        // Unprotected steelwork
        [DataMember]
        public double SpecificHeatSteel { get; private set; }

        [DataMember]
        public double UnitMass { get; private set; }

        [DataMember]
        public double NetHeatFluxPerUnitArea { get; private set; }

        [DataMember]
        public double ShadowEffectCorrectionFactor { get; private set; }  // Effective shadow correction factor to account for non-uniform temperature distributions

        [DataMember]
        public double SectionFactor { get; private set; }

    }
}
