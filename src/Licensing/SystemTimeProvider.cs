/*
 * Exposes the time to license code through ITimeProvider, and each UtcNow read calls the helper
 * again without caching.
 */
using System;

namespace Licensing {
    internal class SystemTimeProvider : PrideZa.License.Tools.ITimeProvider {
        public SystemTimeProvider() {
        }
        public DateTime UtcNow {
            get {
                return SelfHolder098.Get();
            }
        }
    }
}
