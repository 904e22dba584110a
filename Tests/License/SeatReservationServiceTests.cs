using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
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
    // how a seat is taken from the licence server, and when it is refused
    public class SeatReservationServiceTests
    {
        private sealed class SeatStore : ISeatStorage
        {
            public List<SeatToken> Saved = new List<SeatToken>();
            public SeatToken LoadSeatTokenV1() => null;
            public SeatToken LoadSeatTokenV2() => null;
            public void ClearSeatTokenV1() { }
            public void SaveSeatTokenV2(SeatToken seatToken) => Saved.Add(seatToken);
        }

        private sealed class FeatureStore : IAvailableFeaturesCacheStorage
        {
            public List<IFeature> LoadAvailableFeatures() => null;
            public void StoreAvailableFeatures(List<IFeature> features) { }
        }

        // the licence server: offers Basic and two versions, and answers a reservation with a
        // token that carries no signature of its own
        private sealed class Account : IAccountApiWebServiceClient
        {
            public List<FeatureId> Reserved;
            public Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken) =>
                Task.FromResult(new List<IFeature> { new Feature(FeatureId.Basic), new Feature(FeatureId.V23), new Feature(FeatureId.V24) });
            public Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
            {
                Reserved = requestedFeatures.Select(f => f.Id).ToList();
                return Task.FromResult(new SeatToken(new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                    claims: requestedFeatures.Select(f => new Claim("feature", f.Id.ToString())).Append(new Claim("hardwareId", hardwareId))))));
            }
            public Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId) => throw new NotSupportedException();
            public Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<User> GetMeAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        private sealed class Processes : ICrossProcessCommunication, ICrossProcessCommunicationData
        {
            public IList<string> Others = new List<string>();
            public bool ThisProcessIsMaster => true;
            public bool ThisProcessIsRegistered { get; set; } = true;
            public (IList<string> processNames, int applicationCount) GetOtherRegisteredProcessNamesByType() => (Others, 0);
            public Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> action, bool useLock = true) => action(this);
            public Task WithSeatMutexAsync(Func<Task> action, bool useLock = true) => action();
            public Task WithAuthMutexAsync(Func<Task> action, bool reportUnauthorized = false) => throw new NotSupportedException();
            public void SendLicenseChangedBroadCast() { }
        }

        private sealed class Config : IConfigurationStorage
        {
            public SeatConfigurationV2 Options = new SeatConfigurationV2();
            public IConfigurationOptionsV2 LoadConfigurationOptions() => Options;
        }

        private sealed class Machine : IHardwareIdGetter, IProductVersionGetter
        {
            public Task<string> GetHardwareIdAsync() => Task.FromResult("hw");
            public ProductMajorVersion ProductMajorVersion => ProductMajorVersion.V24;
        }

        private sealed class LicenceData : IDE
        {
            public IDictionary<int, object> Data { get; } = new Dictionary<int, object>();
        }

        private sealed class Setup
        {
            public readonly SeatStore Seats = new SeatStore();
            public readonly Account Server = new Account();
            public readonly Processes Processes = new Processes();
            public readonly Config Config = new Config();

            public SeatReservationService Service()
            {
                var machine = new Machine();
                return new SeatReservationService(new AvailableFeaturesCache(new FeatureStore(), Server), Server, Seats, machine, Processes,
                    Config, null, null, new SeatTokenSignatureChecker(), null, new LicenceData(), machine);
            }

            public Task<ISeatReservation> Reserve(FeatureId asked) => Service().ReserveSeatAsync(new[] { asked }, CancellationToken.None);
        }

        // with no seat stored: no product or edition configured -> refused before the server is
        // asked; Basic configured but the application needs Edu -> refused, still not asked; Basic
        // asked for -> Basic and the running version (V24, not V23) are reserved, and the token
        // the server sends is refused for want of the server's signature: it is not stored and
        // this process is not registered as holding a seat
        [Fact]
        public async Task ASeatIsRefusedWithoutAConfiguredAuthorisingFeatureOrATrustedToken()
        {
            var none = new Setup();
            await Assert.ThrowsAsync<WrongConfigurationException>(() => none.Reserve(FeatureId.Basic));
            Assert.Null(none.Server.Reserved);

            var other = new Setup();
            other.Config.Options.ActiveFeatures["Basic"] = true;
            await Assert.ThrowsAsync<ApplicationNotAuthorizedException>(() => other.Reserve(FeatureId.Edu));
            Assert.Null(other.Server.Reserved);

            var basic = new Setup();
            basic.Config.Options.ActiveFeatures["Basic"] = true;
            basic.Processes.ThisProcessIsRegistered = false;
            await Assert.ThrowsAsync<InvalidTokenException>(() => basic.Reserve(FeatureId.Basic));
            Assert.Equal(new[] { "Basic", "V24" }, basic.Server.Reserved.Select(f => f.ToString()));
            Assert.Empty(basic.Seats.Saved);
            Assert.False(basic.Processes.ThisProcessIsRegistered);
        }

        // signing out for all applications is refused while other processes run, naming them;
        // the process is unregistered either way
        [Fact]
        public async Task ReleaseForAllAppsIsRefusedWhileOtherProcessesRun()
        {
            var setup = new Setup();
            setup.Processes.Others = new List<string> { "Checkbot" };

            var refused = await Assert.ThrowsAsync<SignOutFailedBecauseOfRunningProcessesException>(
                () => setup.Service().ReleaseSeatForAllAppsAsync(null, CancellationToken.None, EmbeddedOperationMode.StandaloneMode));

            Assert.Equal(new[] { "Checkbot" }, refused.OtherRunningProcesses);
            Assert.False(setup.Processes.ThisProcessIsRegistered);
        }
    }
}
