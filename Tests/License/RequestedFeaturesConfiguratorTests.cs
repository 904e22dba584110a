using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class RequestedFeaturesConfiguratorTests
    {
        private sealed class Offered : IFeature
        {
            public Offered(FeatureId id, FeatureType type) { Id = id; Type = type; }
            public FeatureId Id { get; }
            public FeatureType Type { get; }
            public string FeatureName => Id.ToString();
            public int[] Modules => new int[0];
        }

        private sealed class Seats : IFeatureSeatStatus
        {
            public string Id { get; set; }
            public int MaxActivations { get; set; }
            public int CurrentActivations { get; set; }
        }

        private sealed class Account : IAccountApiWebServiceClient
        {
            public string AskedLicence;
            public Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken) =>
                Task.FromResult(new List<IFeature> { new Offered(FeatureId.Basic, FeatureType.FloatingProduct), new Offered(FeatureId.Edu, FeatureType.LicenseEdition), new Feature(FeatureId.V24) });
            public Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId)
            {
                AskedLicence = licenseId;
                return Task.FromResult(new List<IFeatureSeatStatus> { new Seats { Id = "Edu", MaxActivations = 9, CurrentActivations = 9 }, new Seats { Id = "Basic", MaxActivations = 5, CurrentActivations = 2 } });
            }
            public Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new NotSupportedException();
            public Task<User> GetMeAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        private sealed class FeatureStore : IAvailableFeaturesCacheStorage
        {
            public List<IFeature> LoadAvailableFeatures() => null;
            public void StoreAvailableFeatures(List<IFeature> features) { }
        }

        private sealed class Env : IConfigurationStorage, IHardwareIdGetter, IAuthenticationInformationProvider
        {
            public IConfigurationOptionsV2 LoadConfigurationOptions() => new SeatConfigurationV2 { ActiveFeatures = { ["Basic"] = true, ["Edu"] = false } };
            public Task<string> GetHardwareIdAsync() => Task.FromResult("hw");
            public AuthenticatedUserInformation GetAuthenticatedUserInformation() => new AuthenticatedUserInformation { LicenseId = "L1" };
        }

        // the features a user may choose from are the floating products and editions on offer
        // (not the versions), each with whether it is configured as requested and its seats
        // (used of maximum) read from the user's licence by feature name
        [Fact]
        public async Task OfferedFeaturesComeWithTheirRequestAndSeats()
        {
            var account = new Account();
            var env = new Env();
            var configurator = new RequestedFeaturesConfigurator(account, new AvailableFeaturesCache(new FeatureStore(), account), null, null, env,
                null, null, env, env, null, null, null);

            var features = await configurator.GetAvailableFeaturesAsync(false, CancellationToken.None);

            Assert.Equal("L1", account.AskedLicence);
            Assert.Equal(new[] { "Basic", "Edu" }, features.Keys.Select(f => f.ToString()));
            var basic = features[FeatureId.Basic];
            Assert.True(basic.Requested && basic.Available);
            Assert.Equal((5, 2), (basic.MaxSeatNumber, basic.CurrentlyUsedSeatNumber));
            var edu = features[FeatureId.Edu];
            Assert.False(edu.Requested);
            Assert.Equal((9, 9), (edu.MaxSeatNumber, edu.CurrentlyUsedSeatNumber));
        }
    }
}
