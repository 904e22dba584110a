/*
 * Each read of Data passes a fresh empty dictionary to IIDEDataProvider.GetIideData and returns
 * its result.
 */
using System.Collections.Generic;
using PrideZa.License.Tools;

namespace Licensing
{
    internal class LicenseDataSource : IDE
    {
        public IDictionary<int, object> Data => IIDEDataProvider.GetIideData(new Dictionary<int, object>());
    }
}
