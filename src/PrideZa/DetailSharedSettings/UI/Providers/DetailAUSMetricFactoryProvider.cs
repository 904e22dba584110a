/*
 * Supplies the metric DetailAUS default tree to the UnitSystemFactoryProvider base, which receives
 * the key builder and values converter from the primary constructor.
 */
using PrideZa.DetailSharedSettings.UI.Providers.Defaults;
using PrideZa.DetailSharedSettings.UI.Codes;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.DetailSharedSettings.UI.Providers
{
    public class DetailAUSMetricFactoryProvider(IKeyBuilder<DetailAUS> keyBuilder, IValuesToObjectTreeConverter valuesToObjectTreeConverter) : UnitSystemFactoryProvider<DetailAUS>(keyBuilder, valuesToObjectTreeConverter)
    {
        /// <summary>
        /// Each read constructs a new DetailAUSUnitSystemFactoryValues and returns whatever its
        /// GetData yields.
        /// </summary>
        protected override DetailAUS TreeData
        {
            get
            {
                return new DetailAUSUnitSystemFactoryValues().GetData();
            }
        }
    }
}
