using System.Collections.Generic;
using PrideZa.Common.Tools;
using PrideZa.License.Auth;
using Xunit;

namespace Tests.License
{
    // where the signed-in user's status and remembered credentials are kept
    public class AuthenticationStorageTests
    {
        // the credential store: each kind of entry (plain, halved, thirded) by its target; null
        // deletes
        private sealed class Store : IWindowsCredentialManager
        {
            public readonly Dictionary<string, WindowsCredentialManagerUserCredentials> Entries = new Dictionary<string, WindowsCredentialManagerUserCredentials>();
            private WindowsCredentialManagerUserCredentials Get(string key) => Entries.TryGetValue(key, out var c) ? c : null;
            private void Set(string key, WindowsCredentialManagerUserCredentials c) { if (c == null) Entries.Remove(key); else Entries[key] = c; }
            public WindowsCredentialManagerUserCredentials LoadCredential(string target) => Get("plain:" + target);
            public WindowsCredentialManagerUserCredentials LoadHalvedCredential(string target) => Get("halved:" + target);
            public WindowsCredentialManagerUserCredentials LoadThirdedCredential(string target) => Get("thirded:" + target);
            public string LoadHalvedToken(string target) => throw new System.NotSupportedException();
            public void SaveCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials) => Set("plain:" + target, credentials);
            public void SaveHalvedCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials) => Set("halved:" + target, credentials);
            public void SaveThirdedCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials) => Set("thirded:" + target, credentials);
            public void SaveHalvedToken(string target, string description, string userName, string token) => throw new System.NotSupportedException();
        }

        private static AuthenticatedUserStatus Status(bool sso) => new AuthenticatedUserStatus
        {
            UserInformation = new AuthenticatedUserInformation { Username = "ann", UserAccountId = "u1", LicenseId = "L1" },
            RefreshToken = new RefreshToken("r1"),
            SingleSignOnMode = sso
        };

        // a password sign-in is kept under v2/AuthenticatedUser and read back (no access token
        // stays none); a single sign-on one under v1/SingleSignOn, and each save clears the other
        // entry; saving none clears both, so nobody is signed in
        [Fact]
        public void StatusIsKeptUnderItsSignInKindAndNoneSignsOut()
        {
            var store = new Store();
            var storage = new AuthenticationStorage(store);

            storage.SaveAuthenticatedUserStatus(Status(false));
            Assert.Equal(new[] { "halved:PrideZa/v2/AuthenticatedUser" }, store.Entries.Keys);
            var loaded = storage.LoadAuthenticatedUserStatus();
            Assert.Equal(("ann", "u1", "L1"), (loaded.UserInformation.Username, loaded.UserInformation.UserAccountId, loaded.UserInformation.LicenseId));
            Assert.Equal("r1", loaded.RefreshToken.PlainTextValue);
            Assert.Null(loaded.AccessToken);
            Assert.False(loaded.SingleSignOnMode);

            storage.SaveAuthenticatedUserStatus(Status(true));
            Assert.Equal(new[] { "thirded:PrideZa/v1/SingleSignOn" }, store.Entries.Keys);
            Assert.True(storage.LoadAuthenticatedUserStatus().SingleSignOnMode);

            storage.SaveAuthenticatedUserStatus(null);
            Assert.Empty(store.Entries);
            Assert.Null(storage.LoadAuthenticatedUserStatus());
        }

        // an old v1 status is moved to v2 (v1 and the old refresh-token entry deleted), and so are
        // remembered credentials; an entry that is not readable counts as signed out
        [Fact]
        public void OldEntriesMoveToV2AndAnUnreadableOneSignsOut()
        {
            var store = new Store();
            var storage = new AuthenticationStorage(store);
            var v1 = new WindowsCredentialManagerUserCredentials { Username = "bob", Password = "{\"UserNalpId\":\"u2\",\"LicenseId\":\"L2\",\"RefreshToken\":\"\",\"AccessToken\":\"\"}" };
            store.SaveHalvedCredential("PrideZa/v1/AuthenticatedUser", null, v1);
            store.SaveCredential("PrideZa/v1/RefreshToken", null, new WindowsCredentialManagerUserCredentials());
            var remembered = new WindowsCredentialManagerUserCredentials { Username = "bob", Password = "pw" };
            store.SaveCredential("PrideZa/v1/RememberedUserCredentials", null, remembered);

            var loaded = storage.LoadAuthenticatedUserStatus();
            Assert.Equal("bob", loaded.UserInformation.Username);
            Assert.Equal("u2", loaded.UserInformation.UserAccountId);
            Assert.Null(loaded.RefreshToken);
            Assert.Same(remembered, storage.LoadStoredUserCredentials());
            Assert.Equal(new[] { "halved:PrideZa/v2/AuthenticatedUser", "plain:PrideZa/v2/RememberedUserCredentials" }, new SortedSet<string>(store.Entries.Keys));
            Assert.Same(v1, store.Entries["halved:PrideZa/v2/AuthenticatedUser"]);

            store.SaveHalvedCredential("PrideZa/v2/AuthenticatedUser", null, new WindowsCredentialManagerUserCredentials { Username = "bob", Password = "not json" });
            Assert.Null(storage.LoadAuthenticatedUserStatus());
        }
    }
}
