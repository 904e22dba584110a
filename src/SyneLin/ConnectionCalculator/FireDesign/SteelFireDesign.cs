/*
 * Holds one bolt, one weld and one plate strategy and answers temperature-dependent material
 * queries by forwarding each one to the matching strategy. It keeps no other state, so its fire
 * behaviour depends entirely on the strategies it was built with, as chosen by FireDesignService.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    public class SteelFireDesign : ISteelFireDesign
    {
        private readonly IBoltStrategy boltStrategy;
        private readonly IWeldStrategy weldStrategy;
        private readonly IPlateStrategy plateStrategy;

        /// <summary>
        /// Creates instance of ISteelFireDesign.
        /// </summary>
        public SteelFireDesign()
        {
            // The default instance applies no fire design to any component.
            boltStrategy = new BoltStrategyNoFireDesign();
            weldStrategy = new WeldStrategyNoFireDesign();
            plateStrategy = new PlateStrategyNoFireDesign();
        }

        /// <summary>
        /// Creates instance of ISteelFireDesign with given bolt, weld and plate strategies.
        /// </summary>
        /// <param name="boltStrategy"> IBoltStrategy </param>
        /// <param name="weldStrategy"> IWeldStrategy </param>
        /// <param name="plateStrategy"> IPlateStrategy </param>
        public SteelFireDesign(IBoltStrategy boltStrategy, IWeldStrategy weldStrategy, IPlateStrategy plateStrategy)
        {
            // Strategies are stored as given, with no null checks. A null strategy makes its
            // queries throw when called.
            this.boltStrategy = boltStrategy;
            this.weldStrategy = weldStrategy;
            this.plateStrategy = plateStrategy;
        }

        public IBoltStrategy FireBolt { get { return boltStrategy; } }
        public IWeldStrategy FireWeld { get { return weldStrategy; } }
        public IPlateStrategy FirePlate { get { return plateStrategy; } }

        /// <summary>
        /// Returns the bolt strategy's value for the temperature unchanged. The weld and plate
        /// methods below pass through the same way.
        /// </summary>
        public double GetBoltkbTheta(double temperature)
        {
            return FireBolt.GetBoltkbTheta(temperature);
        }

       public double GetWeldkwTheta(double temperature)
        {
            return FireWeld.GetWeldkwTheta(temperature);
        }

        public double GetPlatekyTheta(double temperature)
        {
            return FirePlate.GetPlatekyTheta(temperature);
        }

        /// <summary>
        /// Only the plate strategy supplies a degradation curve. All three arguments are passed
        /// through unchanged.
        /// </summary>
        public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature,
                                                                                IMatSteel matSteel,
                                                                                double safetyFactor)
        {
            return FirePlate.GetSteelPlatesFireDesignNonLinMatDegradCurve(temperature, matSteel, safetyFactor);
        }
    }
}
