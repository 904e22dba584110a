/*
 * Implements IUserInformationGetter without keeping any state, so each call builds the result
 * again.
 */
using System.Security.Principal;

namespace Licensing {
    internal class CurrentUserSidGetter : PrideZa.License.Tools.IUserInformationGetter {
        public CurrentUserSidGetter() {
        }
        public string GetCurrentUserSid() {
            // Each inner result feeds the call around it, and the outermost call gives the
            // returned string.
            return SharedHolder80.Invoke(SharedInstanceHolder009.Invoke(HolderAlphaLima.Get()));
        }
    }
}
