using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class SeatStatusProviderTests
    {
        // no seat token stored (neither V2 nor V1)
        private sealed class EmptySeatStorage : ISeatStorage
        {
            public SeatToken LoadSeatTokenV1() => null;
            public SeatToken LoadSeatTokenV2() => null;
            public void ClearSeatTokenV1() => throw new InvalidOperationException("no V1 token to clear");
            public void SaveSeatTokenV2(SeatToken seatToken) => throw new InvalidOperationException("nothing to save");
        }

        // one process only: the locked actions just run
        private sealed class SingleProcess : ICrossProcessCommunication
        {
            public Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> action, bool useLock = true) => throw new NotSupportedException();
            public Task WithSeatMutexAsync(Func<Task> action, bool useLock = true) => action();
            public Task WithAuthMutexAsync(Func<Task> action, bool reportUnauthorized = false) => throw new NotSupportedException();
            public void SendLicenseChangedBroadCast() => throw new NotSupportedException();
        }

        private sealed class LicenceData : IDE
        {
            public IDictionary<int, object> Data { get; } = new Dictionary<int, object>();
        }

        // with no stored seat the application is refused, even for a feature asked for, and the
        // licence modules (keys 1001..1060, both ends included) are cleared; other keys stay
        [Fact]
        public async Task WithoutAStoredSeatTheApplicationIsRefusedAndLicenceModulesCleared()
        {
            var data = new LicenceData();
            data.Data[1001] = true;
            data.Data[1060] = true;
            data.Data[1061] = true;
            var provider = new SeatStatusProvider(null, null, new EmptySeatStorage(), null, null, null,
                new SingleProcess(), null, null, null, data, null);

            await Assert.ThrowsAsync<ApplicationNotAuthorizedException>(
                () => provider.EnsureSeatReservedAsync(new[] { FeatureId.V24 }, CancellationToken.None));

            Assert.False(data.Data.ContainsKey(1001));
            Assert.False(data.Data.ContainsKey(1060));
            Assert.True(data.Data.ContainsKey(1061));
        }
    }
}
