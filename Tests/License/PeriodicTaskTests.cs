using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    // the loop the token and seat renewers run on
    public class PeriodicTaskTests
    {
        // run at once: the first run happens in the constructor; a failed run is logged and the
        // loop goes on to the next period; disposing stops further runs (one already under way
        // may finish)
        [Fact]
        public async Task RunsAtOnceOutlivesAFailedRunAndStopsWhenDisposed()
        {
            int runs = 0;
            var second = new TaskCompletionSource<bool>();
            var task = new PeriodicTask(TimeSpan.FromMilliseconds(20), true, "test", ct =>
            {
                int n = Interlocked.Increment(ref runs);
                if (n == 1)
                    throw new InvalidOperationException("first run fails");
                second.TrySetResult(true);
                return Task.CompletedTask;
            });
            Assert.True(Volatile.Read(ref runs) >= 1);

            Assert.Same(second.Task, await Task.WhenAny(second.Task, Task.Delay(5000)));

            task.Dispose();
            int atDispose = Volatile.Read(ref runs);
            await Task.Delay(200);
            Assert.True(Volatile.Read(ref runs) <= atDispose + 1);
        }

        // not run at once: nothing runs before a full period has passed
        [Fact]
        public async Task WithoutRunImmediatelyTheFirstRunWaitsAPeriod()
        {
            int runs = 0;
            using (new PeriodicTask(TimeSpan.FromHours(1), false, "test", ct => { Interlocked.Increment(ref runs); return Task.CompletedTask; }))
            {
                await Task.Delay(200);
                Assert.Equal(0, Volatile.Read(ref runs));
            }
        }
    }
}
