/*
 * Persists the signed-in user's status and organization credentials through an injected credential
 * manager, under fixed target names. A status is written as JSON in the credential blob, with the
 * user name beside it, under either a session target or a stored target. Each save clears the
 * other of the two targets, because loading checks the session target first. Loading also moves
 * credentials found under older or alternate targets into their current location. Organization
 * credentials have their own pair of targets and are only saved to the stored one.
 */
using System;
using System.Text.Json;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Constants;

namespace Licensing;

internal class WindowsCredentialAuthenticationStorage: IAuthenticationStorage
{
	private IWindowsCredentialManager _windowsCredentialManager;

	public WindowsCredentialAuthenticationStorage(IWindowsCredentialManager windowsCredentialManager)
	{
		_windowsCredentialManager = windowsCredentialManager;
	}

    private static readonly IIdeaLogger _logger = LoggerFactory.Create(DiagnosticsConstants.LicenseManagement);

	public static readonly String AuthenticatedUserTargetName = "AuthenticatedUserInformation";
	/// <summary>
	/// Older location, read only by LoadAuthenticatedUserStatus, which moves anything found here
	/// into the session target.
	/// </summary>
	private static readonly String PreviousUserAccountTargetName = "UserInformation";
	public static readonly String NonStoringUserAccountTargetName = "UserInformationWithoutStoring";
	public static readonly String StoringUserAccountTargetName = "UserInformationWithStoring";
	public static readonly String StoringUserOrganizationTargetName = "UserOrganizationWithStoring";
	public static readonly String NonStoringUserOrganizationTargetName = "UserOrganizationWithoutStoring";
	
	///<inheritdoc/>
	public AuthenticatedUserStatus? LoadAuthenticatedUserStatus()
	{
		// Becomes true only once the lookup falls through to the stored target, so the returned
		// status records which target supplied it.
		bool isStoredStatus = false;
		
		// Any failure while loading, such as a blob that is not valid JSON, is logged and turned
		// into a null result, the same as finding no credentials.
		try
		{
			// check session
			var currentCredentials = _windowsCredentialManager.Load(NonStoringUserAccountTargetName);
			if (currentCredentials == null)
			{
				// check the previous location
				currentCredentials = _windowsCredentialManager.Load(PreviousUserAccountTargetName);
				// Migration: credentials in the previous location are copied to the session
				// target, then null is written to the previous and authenticated-user targets, so
				// the next load finds them in the session target directly.
				if (currentCredentials != null)
				{
					// move the credentials into the session
					_logger.Debug("Presence of non storing user deleted and stored user loaded don't pbe logged with Microsoft.");
					_windowsCredentialManager.Save(NonStoringUserAccountTargetName, currentCredentials);
					_windowsCredentialManager.Save(PreviousUserAccountTargetName, null);
					_windowsCredentialManager.Save(AuthenticatedUserTargetName, null);
				}
			}

			if (currentCredentials == null)
			{
				// read stored user
				isStoredStatus = true;
				_logger.Debug("Neither the credentials of the user storing nor the non storing system are stored.");
				currentCredentials = _windowsCredentialManager.Load(StoringUserAccountTargetName);
			}


			if (currentCredentials != null)
			{
				// The blob holds only ids and token strings; the display name comes from the
				// credential's UserName.
				var authenticatedUser = JsonSerializer.Deserialize<StoredUserInformation>(currentCredentials.Blob);
				var selectedUserInformation = new AuthenticatedUserInformation();
				selectedUserInformation.Name = currentCredentials.UserName;
				selectedUserInformation.UserNalpId = authenticatedUser!.UserNalpId!;
				selectedUserInformation.LicenseId = authenticatedUser.LicenseId!;

				RefreshToken? storedRefreshToken = null;
				string refreshToken = null!;
				// An empty token string is how SaveAuthenticatedUserStatus records a missing
				// token, so here it becomes a null token again; refreshToken only holds the expiry
				// text for the log.
				if (!string.IsNullOrEmpty(authenticatedUser.RefreshToken))
				{
					storedRefreshToken = new RefreshToken(authenticatedUser.RefreshToken!);
					refreshToken = $"'{storedRefreshToken.ExpirationDateTime}'";
				}
				else
				{
					refreshToken = "not assigned";
				}

				AccessToken? storedAccessToken = null;
				string accessToken = null!;
				if (!string.IsNullOrEmpty(authenticatedUser.AccessToken))
				{
					storedAccessToken = new AccessToken(authenticatedUser.AccessToken!);
					accessToken = $"'{storedAccessToken.ExpirationDateTime}'";
				}
				else
				{
					accessToken = "not assigned";
				}
				
                _logger.Debug($"AuthenticatedUserStatus read from windows vault Name:{selectedUserInformation.Name}, UserNalpId:{selectedUserInformation.UserNalpId}, LicenseId:{selectedUserInformation.LicenseId}, refreshToken:{refreshToken}, accessToken:{accessToken}.");

				var authenticatedStatus = new AuthenticatedUserStatus();
				authenticatedStatus.AuthenticatedUser = selectedUserInformation;
				authenticatedStatus.RefreshToken = storedRefreshToken;
				authenticatedStatus.AccessToken = storedAccessToken;
				authenticatedStatus.IsStoredUserState = isStoredStatus;

				return authenticatedStatus;
			}
		
			_logger.Debug("Credentials to windows vault not stored.");
			return null;
		}
		catch (Exception ex)
		{
			_logger.Error("Error reading AuthenticatedUserStatus from windows vault {Exception}.", ex.ToString());
			return null;
		}
	}

	///<inheritdoc/>
	public void SaveAuthenticatedUserStatus(AuthenticatedUserStatus authenticatedUserStatus)
	{
		WindowsCredentialManagerUserCredentials? credentials = null;
		// A null status means signed out: null is written to both user targets, while the
		// organization targets are left untouched.
		if (authenticatedUserStatus == null)
		{
			_logger.Debug("Delete AuthenticatedUserStatus from windows vault.");
			// user deleted - is not signed in
			_windowsCredentialManager.Save(StoringUserAccountTargetName, null);
			_windowsCredentialManager.Save(NonStoringUserAccountTargetName, null);

			return;
		}

		// A missing token is stored as an empty string; for example, a status with only an access
		// token saves RefreshToken as "", and loading maps it back to a null RefreshToken.
		string refreshToken = string.Empty;
		string refreshTokenExiration = null!;
		if (authenticatedUserStatus.RefreshToken != null)
		{
			refreshToken = authenticatedUserStatus.RefreshToken.Value;
			refreshTokenExiration = $"'{authenticatedUserStatus.RefreshToken.ExpirationDateTime}'";
		}
		else
		{
			refreshTokenExiration = "not assigned";
		}

		string accessToken = string.Empty;
		string accessTokenExpiration = null!;
		if (authenticatedUserStatus.AccessToken != null)
		{
			accessToken = authenticatedUserStatus.AccessToken.Value;
			accessTokenExpiration = $"'{authenticatedUserStatus.AccessToken.ExpirationDateTime}'";
		}
		else
		{
			accessTokenExpiration = "not assigned";
		}

        // AuthenticatedUser must be non-null: the null-forgiving operators add no check and
        // nothing here catches, so a null user throws out of this method.
        _logger.Debug($"Save AuthenticatedUserStatus to windows vault Name:{authenticatedUserStatus.AuthenticatedUser!.Name}, UserNalpId:{authenticatedUserStatus.AuthenticatedUser!.UserNalpId}, LicenseId:{authenticatedUserStatus.AuthenticatedUser!.LicenseId}, refreshToken:{refreshTokenExiration}, accessToken:{accessTokenExpiration}.");

		var storageAuthenticatedUser = new StoredUserInformation()
		{
			LicenseId = authenticatedUserStatus!.AuthenticatedUser!.LicenseId,
			UserNalpId = authenticatedUserStatus!.AuthenticatedUser!.UserNalpId,
			RefreshToken = refreshToken,
			AccessToken = accessToken
		};
		credentials = new WindowsCredentialManagerUserCredentials();
		credentials.UserName = authenticatedUserStatus!.AuthenticatedUser!.Name;
		credentials.Blob = JsonSerializer.Serialize(storageAuthenticatedUser);
		
		// Only one of the two user targets keeps data; writing one and nulling the other stops a
		// stale session entry from shadowing a newer stored one on the next load.
		if (authenticatedUserStatus!.IsStoredUserState) {
			_windowsCredentialManager.Save(StoringUserAccountTargetName, credentials);
			_windowsCredentialManager.Save(NonStoringUserAccountTargetName, null);
		}
		else
		{
			_windowsCredentialManager.Save(NonStoringUserAccountTargetName, credentials);
			_windowsCredentialManager.Save(StoringUserAccountTargetName, null);
		}
	}

	///<inheritdoc/>
	public WindowsCredentialManagerUserCredentials? LoadStoredUserCredentials()
	{
		// The stored organization target wins; the session organization target is only a fallback,
		// and a hit there is moved into the stored target and nulled at its source. Unlike the
		// status load, errors here are not caught.
		var currentCredential = _windowsCredentialManager.Load(StoringUserOrganizationTargetName);
		if (currentCredential == null)
		{
			currentCredential = _windowsCredentialManager.Load(NonStoringUserOrganizationTargetName);
			if (currentCredential != null)
			{
				_logger.Debug("Presence information about a non-storing user, it will be removed and stored user organizations will be written.");
				_windowsCredentialManager.Save(StoringUserOrganizationTargetName, currentCredential);
				_windowsCredentialManager.Save(NonStoringUserOrganizationTargetName, null);
			}
		} 

		return currentCredential;
	}
	
	///<inheritdoc/>
	public void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials? storedUserCredentials)
	{
		// Writes only the stored organization target; a null argument is passed straight to the
		// credential manager.
		_windowsCredentialManager.Save(StoringUserOrganizationTargetName, storedUserCredentials);
	}

	/// <summary>
	/// JSON shape of the credential blob; property names become the JSON keys, so renaming one
	/// leaves that value unread in blobs already saved.
	/// </summary>
	private class StoredUserInformation
	{
		public string? UserNalpId { get; set; }

		public string? LicenseId { get; set; }

		public string? RefreshToken { get; set; }

		public string? AccessToken { get; set; }
	}
}
