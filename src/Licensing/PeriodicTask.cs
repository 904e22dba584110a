/*
 * Runs a caller-supplied asynchronous action over and over, with a fixed interval between runs, on
 * a loop that the constructor starts and Dispose3 ends. The constructor creates a cancellation
 * source and passes a token from it to RunLoopAsync, whose task is kept in loopTask. Each run goes
 * through TickAsync, which logs and absorbs errors from the action so that one failure does not
 * end the loop. Dispose3 calls StopAsync and then releases and clears the source; the disposed
 * flag lets this cleanup happen only once.
 */
using PrideZa.Diagnostics;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing {
    internal class PeriodicTask : IDisposable {
        /// <summary>
        /// Set by the first Dispose3 call, whether or not disposing is true, so any later call
        /// skips the cleanup.
        /// </summary>
        private bool disposed;
        private readonly TimeSpan interval;
        private readonly Func<CancellationToken, Task> action;
        private CancellationTokenSource cancellationTokenSource;
        private Task loopTask;
        private string name;
        public PeriodicTask(TimeSpan interval,
            bool runImmediately, string name,
            Func<CancellationToken, Task> action) {
            this.interval = interval;
            this.action = action;
            this.name = name;
            SingletonHolder05.Call(Logger,
                MessageCatalog.GetString(11522),
                new object[] {
                    this.name,
                    SingletonHolder135.Invoke(ref
                        interval)});
            // Created before the loop starts because RunLoopAsync gets its token from this source,
            // and StopAsync and Dispose3 later use the same field.
            cancellationTokenSource = new CancellationTokenSource();
            loopTask =
                RunLoopAsync(runImmediately,
                    HolderCharlieBravo.Call(cancellationTokenSource));
        }

        private static readonly IIdeaLogger Logger =
            Gazette.Invoke(
                MessageCatalog.GetString(11639),
                LoggerCreationOptions.AddCallstack);

        protected virtual void Dispose3(bool disposing) {
            InstanceHolder015.Call(Logger,
                MessageCatalog.GetString(11446), new object[] {
                    name
                });
            if (!disposed) {
                // Cleanup runs only when disposing is true and a loop exists. StopAsync reads
                // cancellationTokenSource, so it is called before the source is handed off and set
                // to null below.
                if (disposing && loopTask != null) {
                    ReefHolder.Invoke(
                        Abstract.Invoke(() =>
                            StopAsync()));
                    loopTask = null;
                    InstanceHolder056.Call(
                        cancellationTokenSource);
                    cancellationTokenSource = null;
                }

                disposed = true;
            }

            InstanceHolder015.Call(Logger,
                MessageCatalog.GetString(11487), new object[] {
                    name
                });
        }

        private async Task RunLoopAsync(bool runImmediately,
            CancellationToken cancellationToken) {
            SingletonHolder05.Call(Logger,
                MessageCatalog.GetString(32026), new object[] {
                    name,
                    runImmediately
                });
            // If runImmediately is true, the action runs once before the first wait. Otherwise the
            // first run comes one interval after the start.
            if (runImmediately) {
                await SharedInstanceHolder133.Call(TickAsync(cancellationToken), false);
            }

            while (!InstanceHolder127.Invoke(ref cancellationToken)) {
                // A local copy is needed because a readonly field cannot be passed by ref outside
                // the constructor.
                TimeSpan currentInterval = interval;
                InstanceHolder015.Call(
                    PeriodicTask.Logger,
                    MessageCatalog.GetString(32158),
                    new object[] {
                        name,
                        SingletonHolder135.Invoke(ref
                            currentInterval)
                    });
                // Cancellation during the wait shows up as a TaskCanceledException and is only
                // logged here. The token check below is what then ends the loop without one more
                // run of the action.
                try {
                    await SharedInstanceHolder133.Call(
                        SelfHolder072.Invoke(interval,
                            cancellationToken), false);
                }
                catch (TaskCanceledException) {
                    InstanceHolder015.Call(
                        PeriodicTask.Logger,
                        MessageCatalog.GetString(31836), new object[] {
                            name
                        });
                }

                if (InstanceHolder127.Invoke(ref cancellationToken)) {
                    break;
                }

                await SharedInstanceHolder133.Call(TickAsync(cancellationToken), false);
            }

            SingletonHolder05.Call(Logger,
                MessageCatalog.GetString(32225), new object[] {
                    name
                });
        }

        private async Task TickAsync(
            CancellationToken cancellationToken) {
            // Errors from the action are logged and swallowed, so the loop goes on to the next
            // interval. Cancellation is caught first, so it is logged apart from other failures.
            try {
                InstanceHolder015.Call(PeriodicTask.Logger,
                    MessageCatalog.GetString(31783), new object[] {
                        name
                    });
                await SharedInstanceHolder133.Call(
                    PinionHolder.Call(action,
                        cancellationToken), false);
            }
            catch (TaskCanceledException) {
                InstanceHolder015.Call(PeriodicTask.Logger,
                    MessageCatalog.GetString(31836), new object[] {
                        name
                    });
            }
            catch (Exception ex) {
                SingletonHolder05.Call(
                    PeriodicTask.Logger,
                    MessageCatalog.GetString(31903), new object[] {
                        name,
                        InstanceHolder142.Call(ValeHolder.Invoke(ex))
                    });
            }
        }

        /// <summary>
        /// Passes disposing as true, so the loop is stopped and the cancellation source is
        /// released.
        /// </summary>
        public void Dispose() {
            Dispose3(true);
            Chronicle.Invoke(this);
        }

        private async Task StopAsync() {
            CinderHolder.Call(cancellationTokenSource);
            await Orbit.Invoke();
        }
    }
}
