/*
 * Holds a token refresh loop and a seat license session so they can be released together. The
 * constructor stores both, then reads AuthenticationInformation from the provider. If that read
 * throws, the exception is logged as a warning and not rethrown, so a missing token never stops
 * construction. Dispose runs the cleanup once and then suppresses finalization.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using PrideZa.License.Exceptions;

namespace Licensing
{
    class BackgroundJobHost : IBackgroundJobs, IDisposable
    {
        private TokenRefreshLoop _tokenRefreshLoop;
        private SeatLicenseSession _seatLicenseSession;
        private bool _disposed;

        public BackgroundJobHost(TokenRefreshLoop tokenRefreshLoop,
            SeatLicenseSession seatLicenseSession,
            IAuthenticationInformationProvider authenticationInformationProvider)
        {
            _tokenRefreshLoop = tokenRefreshLoop;
            _seatLicenseSession = seatLicenseSession;

            try
            {
                var authInfo = authenticationInformationProvider.AuthenticationInformation;
            }
            catch (Exception e)
            {
                _logger.LogWarning("Skipping starting LicenseLifeTimeBackgroundWork because of missing auth token.", e);
            }
            
        }

        static readonly IIdeaLogger _logger = IdeaLogFactory.GetLogger("LicenseLifeTimeBackgroundWork");

        protected virtual void Dispose2(bool disposing)
        {
            // The _disposed flag makes repeated calls do nothing. The two members are disposed and
            // cleared only when disposing is true, and the flag is set in either case.
            if (!_disposed)
            {
                if (disposing)
                {
                    _tokenRefreshLoop.Dispose();
                    _tokenRefreshLoop = null;

                    _seatLicenseSession.Dispose();
                    _seatLicenseSession = null;
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose2(true);
            GC.SuppressFinalize(this);
        }
    }
}
