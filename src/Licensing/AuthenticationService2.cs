using System;
using System.Diagnostics;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

#nullable enable

namespace Licensing
{
	/// <summary>
	/// Authentication service that provides GUI.
	/// </summary>
	class AuthenticationService2 : AuthenticationService, IAuthenticationService
	{
		private readonly IConfigurationStorage configurationStorage;
		private readonly ICrossProcessCommunication crossProcessCommunication;

		static readonly IIdeaLogger log = IdeaLoggerFactory.CreateLogger(typeof(AuthenticationService), default(LoggerCreationOptions));

		public AuthenticationService2(IAuthenticationWebServiceClient webServiceClient,
					IConfigurationStorage configurationStorage,
					IAuthenticationStorage authenticationStorage,
					ICrossProcessCommunication crossProcessCommunication,
					IDiagnosticsScopeSetter diagnosticsScopeSetter,
					ILicenseAppRunner licenseAppRunner,
					IDE ide,
					IAccessTokenProvider accessTokenProvider,
					ISeatFeatureSource statusReporter,
					IAccountApiWebServiceClient accountApiWebServiceClient)
			: base(webServiceClient, configurationStorage, authenticationStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, ide, accessTokenProvider, statusReporter, accountApiWebServiceClient)
		{
			// The process name is logged at construction, so log lines from several processes
			// sharing the lock can be told apart.
			log.Fine(Process.GetCurrentProcess().ProcessName);

			this.configurationStorage = configurationStorage;
			// This class keeps its own reference because the GUI branch of SignInAsync needs it
			// for the interlocked run.
			this.crossProcessCommunication = crossProcessCommunication;
		}

		/// <summary>
        /// Ensures the user is signed in.
        /// </summary>
        /// <param name="userName">The username for sign-in.</param>
        /// <param name="password">The password for sign-in.</param>
        /// <param name="rememberUserName">Whether to remember the username.</param>
        /// <param name="rememberPassword">Whether to remember the password.</param>
        /// <param name="signInMode">The sign-in mode (embedded or GUI).</param>
        /// <param name="cancellationToken">Cancellation token to cancel the process if needed.</param>
        /// <returns>The user name passed in.</returns>
		public async Task<string> SignInAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode,  System.Threading.CancellationToken cancellationToken)
		{
			// Only GuiMode and EmbeddedMode sign in. Any other mode falls through without touching
			// the account and without throwing.
			if (signInMode == EmbeddedOperationMode.GuiMode)
			{
				// we are in the GUI mode (GUI sign-in), sign-in is interlocked across processes
				await crossProcessCommunication.RunInterlockedAsync(async () =>
				{
					// This calls the overload without a mode argument, not this method, so it does
					// not recurse. Its exceptions surface through RunInterlockedAsync to the
					// caller.
					await SignInAsync(userName, password, rememberUserName, rememberPassword, cancellationToken).ConfigureAwait(false);
				}, true).ConfigureAwait(false);
			}
			else if (signInMode == EmbeddedOperationMode.EmbeddedMode)
			{
				// Embedded mode skips the cross-process lock, so two embedded processes can sign
				// in at the same time.
				await SignInAsync(userName, password, rememberUserName, rememberPassword, cancellationToken).ConfigureAwait(false);
			}

			// The user name passed in is returned in every mode, including modes where no sign-in
			// ran, so callers cannot use the return value to tell whether a sign-in happened.
			return userName;
		}

		/// <summary>
		/// Ensures the user is signed in with the Microsoft account.
		/// </summary>
		/// <param name="cancellationToken">Cancellation token to cancel the process if needed.</param>
		/// <returns>The result of the sign-in.</returns>
		public async Task<string?> SignInMicrosoftAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, System.Threading.CancellationToken cancellationToken)
		{
			// Only the cancellation token reaches the call. The credentials, remember flags and
			// mode are ignored here.
			return await ReadStoredUserAsync(cancellationToken).ConfigureAwait(false);
		}

		/// <summary>
		/// Ensures the user is signed in with the Google account.
		/// </summary>
		/// <param name="cancellationToken">Cancellation token to cancel the process if needed.</param>
		/// <returns>The result of the sign-in.</returns>
		public async Task<string?> SignInGoogleAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, System.Threading.CancellationToken cancellationToken)
		{
			// As with the Microsoft variant, only the cancellation token is used. The other
			// arguments have no effect.
			return await ReadStoredTokenAsync(cancellationToken).ConfigureAwait(false);
		}

		/// <summary>
		/// Signs the user out.
		/// </summary>
		/// <param name="cancellationToken">Cancellation token to cancel the process if needed.</param>
		public async Task SignOutAsync(System.Threading.CancellationToken cancellationToken)
		{
			await StartAuthenticationAsync(cancellationToken).ConfigureAwait(false);
		}
	}
}
