/*
 * Picks the bolt, weld and plate strategies for a connection's fire check and bundles them into a
 * SteelFireDesign. The settings come from the fire design section of the application settings. The
 * constructor or Reset loads them into FireDesignSettings. Each method that takes a settings
 * argument uses it when it is non-null and otherwise falls back to the stored value. When fire
 * design is off, or a degradation type has no matching strategy, the no-fire strategies are used.
 */
using CI.ApplicationSettings.FireDesign;
using CI.ProjectData;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    public class FireDesignService : IFireDesignService
    {
        public ISteelFireDesignSettings FireDesignSettings { get; private set; }


        /// <summary>
        /// Leaves FireDesignSettings null, so Reset must run before fire design is requested
        /// without explicit settings.
        /// </summary>
        public FireDesignService() { }

        public FireDesignService(IAppSettings appSettings)
        {
            Reset(appSettings);
        }

        public void Reset(IAppSettings appSettings)
        {
            // The explicit cast throws InvalidCastException for settings of another type. A null
            // appSettings yields null settings, not an exception.
            var ret = (ISteelFireDesignSettings)appSettings?.GetSettings(CI.ApplicationSettings.SettingsType.FireDesign);
            FireDesignSettings = ret;
        }

        /// <summary>
        /// Creates instance of ISteelFireDesign.
        /// </summary>
        /// <param name="isFire">Whether fire design is applied</param>
        /// <returns>ISteelFireDesign</returns>
        public ISteelFireDesign GetSteelFireDesign(bool isFire,
                                                   ISteelFireDesignSettings fireDesignSettings)
        {
            // Each strategy is chosen independently, so bolts, welds and plates can use different
            // degradation types.
            return new SteelFireDesign(getBoltStrategy(isFire, fireDesignSettings),
                                       getWeldStrategy(isFire, fireDesignSettings),
                                       getPlateStrategy(isFire, fireDesignSettings));
        }

        public IFireTemperatureCalculator GetFireTemperatureCalculator(ISteelFireDesignSettings fireDesignSettings)
        {
            fireDesignSettings = fireDesignSettings ?? FireDesignSettings;
            return FireTemperatureCalculatorProvider.GetFireTemperatureCalculator(fireDesignSettings,
                                                                                  FireDesignUtils.GetTemperatureCurveType(fireDesignSettings));
        }

        private IBoltStrategy getBoltStrategy(bool isFire,
                                              ISteelFireDesignSettings fireDesignSettings)
        {
            // Settings are read only when isFire is true. Then the argument or the stored settings
            // must be non-null, or the property access throws.
            if (isFire)
            {
                fireDesignSettings = fireDesignSettings ?? FireDesignSettings;
                // Example: NonLinearMatDegradationCurve skips the first two branches and returns
                // BoltStrategyNonLinMatDegradCurve. Any other value reaches the no-fire return
                // below.
                if(fireDesignSettings.SteelBoltsMaterialDegradation == SteelMaterialDegradationType.Eurocode)
                {
                    return new BoltStrategyEurocode();
                }
                else if (fireDesignSettings.SteelBoltsMaterialDegradation == SteelMaterialDegradationType.IDEASteelMaterialDegradationCurve)
                {
                    return new BoltStrategyIdea();
                }
                else if (fireDesignSettings.SteelBoltsMaterialDegradation == SteelMaterialDegradationType.NonLinearMatDegradationCurve)
                {
                    return new BoltStrategyNonLinMatDegradCurve();
                }
            }

            return new BoltStrategyNoFireDesign();
        }

        private IWeldStrategy getWeldStrategy(bool isFire,
                                              ISteelFireDesignSettings fireDesignSettings)
        {
            if (isFire)
            {
                fireDesignSettings = fireDesignSettings ?? FireDesignSettings;

                // Eurocode is the only weld type with a fire strategy here. IDEA and non-linear
                // settings for welds return WeldStrategyNoFireDesign.
                if (fireDesignSettings.SteelWeldsMaterialDegradation == SteelMaterialDegradationType.Eurocode)
                {
                    return new WeldStrategyEurocode();
                }
            }

            return new WeldStrategyNoFireDesign();
        }

        private IPlateStrategy getPlateStrategy(bool isFire,
                                                ISteelFireDesignSettings fireDesignSettings)
        {

            if (isFire)
            {
                fireDesignSettings = fireDesignSettings ?? FireDesignSettings;

                // Plates read the general SteelMaterialDegradation property and map its three
                // types the same way bolts do.
                if (fireDesignSettings.SteelMaterialDegradation == SteelMaterialDegradationType.Eurocode)
                {
                    return new PlateStrategyEurocode();
                }
                else if (fireDesignSettings.SteelMaterialDegradation == SteelMaterialDegradationType.IDEASteelMaterialDegradationCurve)
                {
                    return new PlateStrategyIdea();
                }
                else if (fireDesignSettings.SteelMaterialDegradation == SteelMaterialDegradationType.NonLinearMatDegradationCurve)
                {
                    return new PlateStrategyNonLinMatDegradCurve();
                }
            }

            return new PlateStrategyNoFireDesign();
            
        }
    }
}
