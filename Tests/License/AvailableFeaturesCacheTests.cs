using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class AvailableFeaturesCacheTests
    {
        private sealed class Storage : IAvailableFeaturesCacheStorage
        {
            public List<IFeature> Stored;
            public List<IFeature> LoadAvailableFeatures() => Stored;
            public void StoreAvailableFeatures(List<IFeature> features) => Stored = features;
        }

        // the account service answers with what the test gives it and counts the calls
        private sealed class Account : IAccountApiWebServiceClient
        {
            public List<IFeature> Online;
            public int Calls;
            public Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken) { Calls++; return Task.FromResult(Online); }
            public Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId) => throw new System.NotSupportedException();
            public Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new System.NotSupportedException();
            public Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new System.NotSupportedException();
            public Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken) => throw new System.NotSupportedException();
            public Task<User> GetMeAsync(CancellationToken cancellationToken) => throw new System.NotSupportedException();
        }

        [Fact]
        public async Task CacheAnswersUntilAnUpdateFromTheWebIsForcedWhichIsStored()
        {
            var storage = new Storage();
            var account = new Account { Online = new List<IFeature> { new Feature(FeatureId.V24) } };
            var cache = new AvailableFeaturesCache(storage, account);

            // nothing cached: the web is asked and its answer kept
            var first = await cache.GetAvailableFeaturesAsync("hw", false, CancellationToken.None);
            Assert.Same(account.Online, first);
            Assert.Same(account.Online, storage.Stored);

            // cached now: the web is not asked again
            await cache.GetAvailableFeaturesAsync("hw", false, CancellationToken.None);
            Assert.Equal(1, account.Calls);

            // forced: asked again, and the new answer replaces the cache
            account.Online = new List<IFeature>();
            var forced = await cache.GetAvailableFeaturesAsync("hw", true, CancellationToken.None);
            Assert.Equal(2, account.Calls);
            Assert.Empty(forced);
            Assert.Same(account.Online, storage.Stored);
        }
    }
}
