/*
 * Manages the signed-in user's tokens and remembered credentials for licensing. Password sign-in
 * and the two browser flows build an AuthenticatedUserStatus from the returned tokens and pass it
 * to StoreAuthenticatedUser. That method sets the diagnostics user, validates the access token,
 * and persists the status and credentials through authenticationStorage. RefreshTokensAsync
 * reloads that stored status and refreshes the tokens; when refresh fails it tries stored
 * credentials first and then runs the license app for interactive sign-in.
 * StartAuthenticationAsync revokes and clears the stored session and resets the token provider and
 * seat features.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.SupportCenterConnector;

namespace Licensing;

internal class AuthenticationService : LicenseValidatorBase
{
	/// <summary>
	/// The logger is static, so every instance of the service writes to the same logger.
	/// </summary>
	private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(MessageCatalog.GetString(14548), LoggerCreationOptions.Local);

	private readonly IAuthenticationWebServiceClient authenticationWebServiceClient;

	private readonly IConfigurationStorage configurationStorage;

	private readonly IAuthenticationStorage authenticationStorage;

	private readonly ICrossProcessCommunication crossProcessCommunication;

	private readonly IDiagnosticsScopeSetter diagnosticsScopeSetter;

	private readonly ILicenseAppRunner licenseAppRunner;

	private readonly IAccessTokenProvider accessTokenProvider;

	private readonly ISeatFeatureSource seatFeatureSource;

	private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

	/// <summary>
	/// Only stores the dependencies; ide goes to the base constructor, and no network or storage
	/// call happens here.
	/// </summary>
	public AuthenticationService(IAuthenticationWebServiceClient authenticationWebServiceClient, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, ICrossProcessCommunication crossProcessCommunication, IDiagnosticsScopeSetter diagnosticsScopeSetter, ILicenseAppRunner licenseAppRunner, IDE ide, IAccessTokenProvider accessTokenProvider, ISeatFeatureSource seatFeatureSource, IAccountApiWebServiceClient accountApiWebServiceClient)
		: base(ide)
	{
		Logger.LogTrace(MessageCatalog.GetString(2335));
		this.authenticationWebServiceClient = authenticationWebServiceClient;
		this.configurationStorage = configurationStorage;
		this.authenticationStorage = authenticationStorage;
		this.crossProcessCommunication = crossProcessCommunication;
		this.diagnosticsScopeSetter = diagnosticsScopeSetter;
		this.licenseAppRunner = licenseAppRunner;
		this.accessTokenProvider = accessTokenProvider;
		this.seatFeatureSource = seatFeatureSource;
		this.accountApiWebServiceClient = accountApiWebServiceClient;
	}

	/// <summary>
	/// Exchanges email and password for a token pair, then builds a status marked as not browser
	/// sign-in, whose user and tenant ids come from the access token rather than from the input.
	/// The remember flags only decide what StoreAuthenticatedUser keeps as credentials.
	/// RefreshTokensAsync calls this with both flags true to sign in again with saved credentials.
	/// </summary>
	protected async Task SignInAsync(string email, string password, bool rememberUser, bool rememberPassword, CancellationToken cancellationToken)
	{
		Logger.LogDebug(MessageCatalog.GetString(34497), email, rememberUser, rememberPassword);
		(RefreshToken refreshToken, AccessToken accessToken) = await authenticationWebServiceClient.GetTokensAsync(email, password, cancellationToken).ConfigureAwait(false);
		AuthenticatedUserStatus status = new AuthenticatedUserStatus
		{
			UserInformation = new AuthenticatedUserInformation
			{
				Email = email,
				UserId = accessToken.UserId,
				TenantId = accessToken.TenantId
			},
			RefreshToken = refreshToken,
			AccessToken = accessToken,
			SignedInWithBrowser = false
		};
		StoreAuthenticatedUser(email, password, rememberUser, rememberPassword, status);
	}

	/// <summary>
	/// Reads nothing from storage despite its name: it runs browser authentication with the Refresh
	/// option and returns the email that SignInWithBrowserAsync resolves.
	/// </summary>
	protected async Task<string> ReadStoredUserAsync(CancellationToken cancellationToken)
	{
		return await SignInWithBrowserAsync(async () => await authenticationWebServiceClient.AuthenticateInBrowserAsync(BrowserAuthenticationOptions.Refresh, cancellationToken), cancellationToken);
	}

	/// <summary>
	/// Same flow as ReadStoredUserAsync, but requests browser authentication with the AccessToken
	/// option.
	/// </summary>
	protected async Task<string> ReadStoredTokenAsync(CancellationToken cancellationToken)
	{
		return await SignInWithBrowserAsync(async () => await authenticationWebServiceClient.AuthenticateInBrowserAsync(BrowserAuthenticationOptions.AccessToken, cancellationToken), cancellationToken);
	}

	/// <summary>
	/// The status is first stored with an email taken from the message catalog. Once the account
	/// API returns the user, it is stored again with the real email, which is also the return
	/// value. Browser sign-ins never remember credentials, so an empty password and false flags are
	/// passed each time.
	/// </summary>
	private async Task<string> SignInWithBrowserAsync(Func<Task<(RefreshToken, AccessToken)>> requestTokens, CancellationToken cancellationToken)
	{
		(RefreshToken refreshToken, AccessToken accessToken) = await requestTokens();
		string email = MessageCatalog.GetString(35108);
		AuthenticatedUserStatus status = new AuthenticatedUserStatus
		{
			UserInformation = new AuthenticatedUserInformation
			{
				Email = email,
				UserId = accessToken.UserId,
				TenantId = accessToken.TenantId
			},
			RefreshToken = refreshToken,
			AccessToken = accessToken,
			SignedInWithBrowser = true
		};
		// This store happens before the account lookup, so if GetUserAsync fails, the catch below
		// overwrites it.
		StoreAuthenticatedUser(email, "", false, false, status);
		try
		{
			User user = await accountApiWebServiceClient.GetUserAsync(cancellationToken);
			email = user.Email;
			status.UserInformation.Email = user.Email;
			StoreAuthenticatedUser(email, "", false, false, status);
			return email;
		}
		catch
		{
			// On any failure the stored status is replaced with one that has empty user
			// information and no tokens. This keeps a half-finished browser sign-in out of
			// storage, and the exception is rethrown unchanged.
			StoreAuthenticatedUser(email, "", false, false, new AuthenticatedUserStatus
			{
				UserInformation = new AuthenticatedUserInformation()
			});
			throw;
		}
	}

	/// <summary>
	/// Returns a fresh token pair, looping until it gets one or throws. Each pass reloads the
	/// stored status; with a refresh token present, it calls the service, saves the new pair with
	/// the old user info and browser flag, and validates the access token. A rejected refresh token
	/// clears both stored tokens and falls through to sign-in.
	/// </summary>
	protected async Task<(RefreshToken, AccessToken)> RefreshTokensAsync(CancellationToken cancellationToken)
	{
		Logger.LogDebug(MessageCatalog.GetString(34412));
		RefreshToken refreshToken = null;
		AccessToken accessToken = null;
		// The whole reload, refresh and sign-in loop runs inside the delegate given to
		// RunSynchronizedAsync. The results leave it through the captured refreshToken and
		// accessToken locals.
		await crossProcessCommunication.RunSynchronizedAsync(async () =>
		{
			bool retry = true;
			while (retry)
			{
				bool signInRequired = false;
				AuthenticatedUserStatus status = authenticationStorage.LoadUserStatus();
				if (status != null && status.RefreshToken != null)
				{
					try
					{
						(RefreshToken, AccessToken) tokens = await authenticationWebServiceClient.RefreshTokensAsync(status.RefreshToken, status.AccessToken, cancellationToken).ConfigureAwait(false);
						refreshToken = tokens.Item1;
						accessToken = tokens.Item2;
						// User and tenant id mismatches are only logged; the refreshed tokens are
						// still saved and returned.
						if (status.UserInformation.UserId != accessToken.UserId)
						{
							Logger.LogDebug(MessageCatalog.GetString(44110), accessToken.UserId, status.UserInformation.UserId);
						}
						if (status.UserInformation.TenantId != accessToken.TenantId)
						{
							Logger.LogDebug(MessageCatalog.GetString(44408), accessToken.TenantId, status.UserInformation.TenantId);
						}
						Logger.LogDebug(MessageCatalog.GetString(44732), refreshToken.Expiration, accessToken.Expiration, status.RefreshToken.Expiration);
						authenticationStorage.SaveUserStatus(new AuthenticatedUserStatus
						{
							UserInformation = status.UserInformation,
							RefreshToken = refreshToken,
							AccessToken = accessToken,
							SignedInWithBrowser = status.SignedInWithBrowser
						});
						ValidateToken(status.UserInformation != null ? status.UserInformation.Email : null, accessToken);
						retry = false;
					}
					catch (UnauthorizedTokenException)
					{
						Logger.LogDebug(MessageCatalog.GetString(44978), status.RefreshToken.Expiration);
						// Keeps the user info and browser flag but drops both tokens, so the next
						// pass finds no refresh token unless a sign-in stores new ones.
						authenticationStorage.SaveUserStatus(new AuthenticatedUserStatus
						{
							UserInformation = status.UserInformation,
							RefreshToken = null,
							AccessToken = null,
							SignedInWithBrowser = status.SignedInWithBrowser
						});
						signInRequired = true;
					}
				}
				else
				{
					Logger.LogDebug(MessageCatalog.GetString(45188));
					signInRequired = true;
				}
				// A successful refresh has set retry to false, so continue ends the loop and skips
				// the log line at its end.
				if (!signInRequired)
				{
					continue;
				}
				WindowsCredentialManagerUserCredentials credentials = authenticationStorage.LoadUserCredentials();
				// Silent sign-in is tried only when the stored credentials have a non-empty user
				// name and password and that user name equals the stored email exactly. After it
				// succeeds, retry stays true, so the loop reloads the status SignInAsync just
				// saved and refreshes it.
				if (status != null && status.UserInformation != null && credentials != null && !string.IsNullOrEmpty(credentials.UserName) && !string.IsNullOrEmpty(credentials.Password) && string.Equals(status.UserInformation.Email, credentials.UserName))
				{
					Logger.LogDebug(MessageCatalog.GetString(45287));
					try
					{
						await SignInAsync(credentials.UserName, credentials.Password, true, true, CancellationToken.None).ConfigureAwait(false);
					}
					catch (UnauthorizedCredentialsException ex)
					{
						Logger.LogDebug(MessageCatalog.GetString(45501), ex.Message);
						// Rejected credentials are overwritten with the user name alone, so the
						// next pass fails the password check and runs the license app. Example:
						// with a wrong saved password, pass one clears the tokens, the sign-in
						// fails and the password is dropped; pass two finds no refresh token and
						// reaches the license app branch.
						authenticationStorage.SaveUserCredentials(new WindowsCredentialManagerUserCredentials
						{
							UserName = credentials.UserName
						});
					}
				}
				else
				{
					Logger.LogDebug(MessageCatalog.GetString(45729));
					// After the license app runs in AuthenticateUser mode, the status is read back
					// from storage; whatever the app stored is the only result of this branch.
					licenseAppRunner.Run(LicenseRunMode.AuthenticateUser);
					status = authenticationStorage.LoadUserStatus();
					// A missing refresh or access token after the app run counts as a canceled
					// sign-in. It throws with the Authentication support tag, which ends the loop.
					if (status == null || status.RefreshToken == null || status.AccessToken == null)
					{
						Logger.LogDebug(MessageCatalog.GetString(45907));
						throw new SignInCanceledException
						{
							Tags = new List<SupportCenterTag> { SupportCenterTag.Authentication }
						};
					}
					refreshToken = status.RefreshToken;
					accessToken = status.AccessToken;
					retry = false;
				}
				Logger.LogDebug(MessageCatalog.GetString(46039));
			}
		}, true).ConfigureAwait(false);
		return (refreshToken, accessToken);
	}

	/// <summary>
	/// Ends the current session despite its name: a stored refresh token is revoked with the
	/// service before the stored status is set to null. If revocation throws, neither the clear nor
	/// the resets below run. Otherwise the diagnostics user, access token provider and seat
	/// features are reset whether or not a status was stored.
	/// </summary>
	public async Task StartAuthenticationAsync(CancellationToken cancellationToken)
	{
		Logger.LogTrace(MessageCatalog.GetString(34755));
		AuthenticatedUserStatus status = authenticationStorage.LoadUserStatus();
		if (status != null)
		{
			if (status.RefreshToken != null)
			{
				Logger.LogDebug(MessageCatalog.GetString(34798), status.UserInformation.Email);
				await authenticationWebServiceClient.RevokeTokenAsync(status.RefreshToken, cancellationToken).ConfigureAwait(false);
			}
			else
			{
				Logger.LogDebug(MessageCatalog.GetString(34859), status.UserInformation.Email);
			}
			Logger.LogInformation(MessageCatalog.GetString(35023), status.UserInformation.Email);
			authenticationStorage.SaveUserStatus(null);
		}
		diagnosticsScopeSetter.SetUser(null);
		accessTokenProvider.Reset();
		seatFeatureSource.SetFeatures(null);
	}

	/// <summary>
	/// The status is saved after ValidateToken runs, and the credentials are then derived from the
	/// flags. With rememberUser false, null is saved; with rememberUser true and rememberPassword
	/// false, only the user name is saved; with both true, the user name and password are saved.
	/// </summary>
	private void StoreAuthenticatedUser(string email, string password, bool rememberUser, bool rememberPassword, AuthenticatedUserStatus status)
	{
		diagnosticsScopeSetter.SetUser(status.UserInformation);
		ValidateToken(email, status.AccessToken);
		Logger.LogInformation(MessageCatalog.GetString(14111), email);
		authenticationStorage.SaveUserStatus(status);
		WindowsCredentialManagerUserCredentials credentials = new WindowsCredentialManagerUserCredentials();
		if (!rememberUser)
		{
			Logger.LogDebug(MessageCatalog.GetString(14202));
			credentials = null;
		}
		else
		{
			Logger.LogDebug(MessageCatalog.GetString(14344));
			credentials.UserName = email;
			credentials.Password = rememberPassword ? password : null;
		}
		authenticationStorage.SaveUserCredentials(credentials);
	}
}
