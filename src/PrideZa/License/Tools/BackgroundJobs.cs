/*
 * Holds the refresh token renewer and the seat renewer so both are disposed together. Apart from
 * storing them, the constructor makes one GetAuthenticatedUserInformation call, discards its
 * result and logs any failure without throwing.
 */
using System;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	internal class BackgroundJobs : IBackgroundJobs, IDisposable
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.tools.jobs", LoggerCreationOptions.Default);

		private RefreshTokenRenewer refreshTokenRenewer;

		private SeatRenewer seatRenewer;

		private bool disposedValue;

		public BackgroundJobs(RefreshTokenRenewer refreshTokenRenewer, SeatRenewer seatRenewer, IAuthenticationInformationProvider authenticationInformationProvider)
		{
			this.refreshTokenRenewer = refreshTokenRenewer;
			this.seatRenewer = seatRenewer;
			try
			{
				// The returned information is discarded, and any exception is logged at debug
				// level so construction always completes.
				authenticationInformationProvider.GetAuthenticatedUserInformation();
			}
			catch (Exception ex)
			{
				ideaLogger.LogDebug("Loading of user information failed", ex);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposedValue guard makes a repeated Dispose a no-op. Both renewers are disposed
			// and their fields nulled only on the disposing path.
			if (!disposedValue)
			{
				if (disposing)
				{
					refreshTokenRenewer.Dispose();
					refreshTokenRenewer = null;
					seatRenewer.Dispose();
					seatRenewer = null;
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
