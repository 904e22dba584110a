using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common.Tools;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    // who the licence code takes to be signed in, read from the stored status only
    public class AuthenticationInformationProviderTests
    {
        private sealed class Storage : IAuthenticationStorage
        {
            public AuthenticatedUserStatus Status;
            public AuthenticatedUserStatus LoadAuthenticatedUserStatus() => Status;
            public void SaveAuthenticatedUserStatus(AuthenticatedUserStatus status) => throw new NotSupportedException();
            public WindowsCredentialManagerUserCredentials LoadStoredUserCredentials() => throw new NotSupportedException();
            public void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials credentials) => throw new NotSupportedException();
        }

        private sealed class Scope : IDiagnosticsScopeSetter
        {
            public int Calls;
            public AuthenticatedUserInformation Last;
            public void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation) { Calls++; Last = authenticatedUserInformation; }
        }

        private sealed class Tokens : IAccessTokenProvider
        {
            public int Cleared;
            public Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
            public void ClearCachedAccessToken() => Cleared++;
        }

        private sealed class LicenceData : IDE
        {
            public IDictionary<int, object> Data { get; } = new Dictionary<int, object>();
        }

        // a stored user whose refresh token is gone is not signed in, yet the account kind, the
        // last user's mail and the licence id of the access token kept are still reported
        // (MiscInfo 801..804); with nothing stored nobody is signed in, the diagnostics scope is
        // reset and the cached access token dropped
        [Fact]
        public void WithoutARefreshTokenNobodyIsSignedInButTheLastUserIsReported()
        {
            var token = new AccessToken(new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new Claim("licenseId", "L7") })));
            var storage = new Storage { Status = new AuthenticatedUserStatus { UserInformation = new AuthenticatedUserInformation { Username = "ann" }, AccessToken = token } };
            var scope = new Scope();
            var tokens = new Tokens();
            var data = new LicenceData();
            var provider = new AuthenticationInformationProvider(storage, scope, tokens, data);

            Assert.Null(provider.GetAuthenticatedUserInformation());
            Assert.Equal("ideaaccount", data.Data[801]);
            Assert.Equal("online", data.Data[802]);
            Assert.Equal("ann", data.Data[803]);
            Assert.Equal("L7", data.Data[804]);
            Assert.Same(storage.Status.UserInformation, scope.Last);
            Assert.Equal(0, tokens.Cleared);

            storage.Status = null;
            Assert.Null(provider.GetAuthenticatedUserInformation());
            Assert.Equal(2, scope.Calls);
            Assert.Null(scope.Last);
            Assert.Equal(1, tokens.Cleared);
        }
    }
}
