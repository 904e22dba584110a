/*
 * Holds one shared property-grid parameter key, "css_type_filter", typed as a collection of
 * CssType values.
 */
using SyneLin.MprlModel;
using System.Collections.Generic;

namespace PrideZa.ConnectionSharedSettings.UI;

public static class ConnectionParameters
    {
        public static readonly PrideZa.PropertyGrid.Common.Parameter<IEnumerable<CssType>> CssTypeFilter = new("css_type_filter");
    }
