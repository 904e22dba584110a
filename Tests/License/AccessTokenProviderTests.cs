using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Common.Tools;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    // renewing the access token when the server no longer takes the refresh token
    public class AccessTokenProviderTests
    {
        private sealed class Storage : IAuthenticationStorage
        {
            public AuthenticatedUserStatus Status;
            public WindowsCredentialManagerUserCredentials Credentials;
            public AuthenticatedUserStatus LoadAuthenticatedUserStatus() => Status;
            public void SaveAuthenticatedUserStatus(AuthenticatedUserStatus status) => Status = status;
            public WindowsCredentialManagerUserCredentials LoadStoredUserCredentials() => Credentials;
            public void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials credentials) => Credentials = credentials;
        }

        // the auth server refuses every token and every password
        private sealed class Refusing : IAuthenticationWebServiceClient
        {
            public int SignIns;
            public Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, AccessToken accessToken, CancellationToken cancellationToken) => throw new UnauthorizedTokenException();
            public Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken) { SignIns++; throw new UnauthorizedCredentialsException(); }
            public Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSsoInternalAsync(OidcClientName oidcClientName, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        private sealed class SingleProcess : ICrossProcessCommunication
        {
            public Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> action, bool useLock = true) => throw new NotSupportedException();
            public Task WithSeatMutexAsync(Func<Task> action, bool useLock = true) => throw new NotSupportedException();
            public Task WithAuthMutexAsync(Func<Task> action, bool reportUnauthorized = false) => action();
            public void SendLicenseChangedBroadCast() => throw new NotSupportedException();
        }

        // the sign-in dialog is closed without signing in
        private sealed class ClosedDialog : ILicenseAppRunner
        {
            public int Runs;
            public void RunLicenseProcess(LicenseRunMode runMode) => Runs++;
        }

        private sealed class LicenceData : IDE
        {
            public IDictionary<int, object> Data { get; } = new Dictionary<int, object>();
        }

        // refused refresh token: the tokens are dropped but the user name kept; a remembered password of
        // that user is tried once and, refused, forgotten (name kept); then the dialog is shown and,
        // closed, the sign-in counts as canceled; another user's password is never tried
        [Theory]
        [InlineData(null, null, 0)]
        [InlineData("ann", "secret", 1)]
        [InlineData("bob", "secret", 0)]
        public async Task RefusedRefreshTokenEndsInTheDialogAndNoToken(string savedName, string savedPassword, int signIns)
        {
            var storage = new Storage
            {
                Status = new AuthenticatedUserStatus { UserInformation = new AuthenticatedUserInformation { Username = "ann" }, RefreshToken = new RefreshToken("r1") },
                Credentials = savedName == null ? null : new WindowsCredentialManagerUserCredentials { Username = savedName, Password = savedPassword }
            };
            var server = new Refusing();
            var dialog = new ClosedDialog();
            var provider = new AccessTokenProvider(server, null, storage, new SingleProcess(), null, dialog, new LicenceData());

            await Assert.ThrowsAsync<SignInCanceledException>(() => provider.GetAccessTokenAsync(CancellationToken.None));

            Assert.Equal("ann", storage.Status.UserInformation.Username);
            Assert.Null(storage.Status.RefreshToken);
            Assert.Null(storage.Status.AccessToken);
            Assert.Equal(signIns, server.SignIns);
            Assert.Equal(1, dialog.Runs);
            Assert.Equal(signIns == 1 ? null : savedPassword, storage.Credentials?.Password);
            Assert.Equal(savedName, storage.Credentials?.Username);
        }
    }
}
