/*
 * Renews the stored tokens every four hours by running the base handler's ObtainTokensAsync from a
 * PeriodicTask. Each run goes through cross-process communication, and only the process reported
 * as master does the renewal, so several running processes do not each renew. Disposing stops the
 * periodic task.
 */
using System;
using System.Net.Http;

using System.Threading;
using System.Threading.Tasks;

using PrideZa.Diagnostics;

using PrideZa.License.Tools;
using PrideZa.Common.Exceptions;
using PrideZa.License;
using SyneLin.WsBasicTypes;
using PrideZa.WindowsTools;

namespace PrideZa.License.Auth
{
	internal class RefreshTokenRenewer : AuthenticationHandlerBase, IDisposable
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.refreshtokenrenewer");

		/// <summary>
		/// Interval between runs of the periodic task.
		/// </summary>
		private readonly TimeSpan renewPeriod = TimeSpan.FromHours(4);

		private bool disposedValue;

		private PeriodicTask periodicTask;

		private readonly ICrossProcessCommunication crossProcessCommunication;

		public RefreshTokenRenewer(
			IAuthenticationWebServiceClient webClient,
			IConfigurationStorage licenseConfigurationStorage,
			IAuthenticationStorage authenticationStorage,
			ICrossProcessCommunication crossProcessCommunication,
			IDiagnosticsScopeSetter diagnosticsScopeSetter,
			ILicenseAppRunner licenseAppRunner,
			IDE iDE) : base(webClient, licenseConfigurationStorage, authenticationStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, iDE, null, null, null)
		{
			ideaLogger.LogTrace("Constructing...");

			//periodic task
			periodicTask = new PeriodicTask(renewPeriod, false, "RefreshTokenRenew", RefreshTokenRenewAction);
			this.crossProcessCommunication = crossProcessCommunication;
		}

		/// <summary>
		/// Invoked by the periodic task; in a process that is not master it completes without
		/// renewing anything.
		/// </summary>
		protected async Task RefreshTokenRenewAction(CancellationToken cancellationToken)
		{
			bool masterProcess = false;
			await crossProcessCommunication.CommunicateAsync(async  (communicationData) =>
			{
				// this should be run in one process only
				masterProcess = communicationData.ThisProcessIsMaster;
				if (masterProcess)
				{
					ideaLogger.LogDebug("Refreshing token...");
					await ObtainTokensAsync(cancellationToken).ConfigureAwait(false);
					ideaLogger.LogDebug("Token refreshed.");
				}
			}, true).ConfigureAwait(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			ideaLogger.LogTrace("Disposing...");

			// disposedValue makes repeated Dispose calls harmless, so the periodic task is
			// disposed once and then cleared.
			if (!disposedValue)
			{
				if (disposing)
				{
					// dispose managed state (managed objects)
					if (periodicTask != null)
					{
						periodicTask.Dispose();
						periodicTask = null;
					}
				}

				disposedValue = true;
			}

			ideaLogger.LogTrace("Disposed.");
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
