using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    // what SeatStatusProvider does with the seat token it finds stored
    public class StoredSeatTokenTests
    {
        private sealed class Storage : ISeatStorage
        {
            public SeatToken V1, V2;
            public bool V1Cleared, V2Cleared;
            public SeatToken LoadSeatTokenV1() => V1;
            public SeatToken LoadSeatTokenV2() => V2;
            public void ClearSeatTokenV1() => V1Cleared = true;
            public void SaveSeatTokenV2(SeatToken seatToken) => V2Cleared = seatToken == null;
        }

        private sealed class SingleProcess : ICrossProcessCommunication
        {
            public Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> action, bool useLock = true) => throw new NotSupportedException();
            public Task WithSeatMutexAsync(Func<Task> action, bool useLock = true) => action();
            public Task WithAuthMutexAsync(Func<Task> action, bool reportUnauthorized = false) => throw new NotSupportedException();
            public void SendLicenseChangedBroadCast() { }
        }

        private sealed class LicenceData : IDE
        {
            public IDictionary<int, object> Data { get; } = new Dictionary<int, object> { [1001] = true };
        }

        // the server's answer to the release of an old V1 seat
        private sealed class Account : IAccountApiWebServiceClient
        {
            public Exception Refusal;
            public Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw Refusal;
            public Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId) => throw new NotSupportedException();
            public Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<User> GetMeAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        private static SeatToken Unsigned() => new SeatToken(new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            claims: new[] { new Claim("feature", "V24"), new Claim("hardwareId", "hw") })));

        private static Task<ISeatStatus> Status(Storage storage, Account account, LicenceData data) =>
            new SeatStatusProvider(null, account, storage, null, null, null, new SingleProcess(), new SeatTokenSignatureChecker(),
                null, null, data, null).GetSeatStatusAsync(EmbeddedOperationMode.StandaloneMode, CancellationToken.None);

        // a stored V2 token without the licence server's signature gives no seat and is dropped
        [Fact]
        public async Task UnsignedStoredSeatGivesNoStatusAndIsDropped()
        {
            var storage = new Storage { V2 = Unsigned() };

            Assert.Null(await Status(storage, null, new LicenceData()));
            Assert.True(storage.V2Cleared);
        }

        // an old V1 seat never counts and the licence modules are cleared; the V1 token is forgotten
        // only when its release went through or the server called it invalid, not when the release failed
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public async Task OldSeatIsForgottenOnlyOnceReleased(bool tokenInvalid, bool forgotten)
        {
            var storage = new Storage { V1 = Unsigned() };
            var account = new Account { Refusal = tokenInvalid ? new InvalidTokenException("gone", InvalidTokenRecoveryType.NoAction, (Exception)null) : new HttpRequestException("offline") };
            var data = new LicenceData();

            Assert.Null(await Status(storage, account, data));
            Assert.Equal(forgotten, storage.V1Cleared);
            Assert.Equal(forgotten, storage.V2Cleared);
            Assert.Empty(data.Data);
        }
    }
}
