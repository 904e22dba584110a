/*
 * Gives derived validators one ValidateToken step that passes coded entries to the IDE object
 * given to the constructor. Every call passes two fixed catalog messages first. It then passes one
 * more entry if the raw token fails a check, and another if a parsed token is supplied.
 */
using System.Text;

namespace Licensing {
    internal class LicenseValidatorBase {
        private readonly PrideZa.License.Tools.IDE error;
        public LicenseValidatorBase(PrideZa.License.Tools.IDE error) {
            this.error = error;
        }
        protected void ValidateToken(string rawToken, PrideZa.License.Tools.JwtTokenBase jwtToken) {
            HolderBravoLima.Invoke(SharedInstanceHolder094.Invoke(error), 877, MessageCatalog.GetString(13437));
            HolderBravoLima.Invoke(SharedInstanceHolder094.Invoke(error), 878, MessageCatalog.GetString(13460));
            // Entry 864 carries the raw token itself, so the rejected value travels with its code.
            if (!SingletonHolder035.Get(rawToken)) {
                HolderBravoLima.Invoke(SharedInstanceHolder094.Invoke(error), 864, rawToken);
            }
            if (jwtToken != null) {
                HolderBravoLima.Invoke(SharedInstanceHolder094.Invoke(error), 879, Magazine.Invoke(jwtToken));
            }
        }
    }
}
