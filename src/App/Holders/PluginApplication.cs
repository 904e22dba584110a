/*
 * Hosts a plugin process as a WPF Application whose state is all static, so every instance shares
 * it. A logger and an error handler are created when the type initializes. The other static fields
 * hold the service host, its cancellation source and blob storage. StartGrpcServer assembles and
 * starts a gRPC server, using a port range given as literals. WatchForHiddenChecks loops over a
 * per-process named event and passes each resolved IConnHiddenCheck on. A separate handler logs
 * and reacts when a Process raises its exit event.
 */
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Plugin;
using PrideZa.Plugin.Grpc;
using PrideZa.Public;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace App.Holders
{
    internal class PluginApplication : Application
    {
        /// <summary>
        /// Created during type initialization, so it exists before any static method here logs.
        /// </summary>
        private static readonly IIdeaLogger Logger = DefaultInstanceHolder24.Invoke(StringDecryptor.Get(6746), default(LoggerCreationOptions));

        private static IBackgroundJobs backgroundJobs;

        private static ISeatReservation seatReservation;

        private static readonly PrideZa.AppErrorHandler.Interfaces.IErrorHandler errorHandler = ErrorHandlerFactory.Invoke();

        private static PrideZa.AppAutomation.IdeaServiceHost<IConnHiddenCheck, ConnHiddenCheckPlugin> serviceHost;

        private static CancellationTokenSource stopServiceHosting;

        private static IBlobStorageProvider blobStorageProvider;

        public PluginApplication()
        {
        }

        private static IdeaServiceHost<IConnHiddenCheck, ConnHiddenCheckPlugin> ServiceHost
        {
            get
            {
                return serviceHost;
            }
            set
            {
                serviceHost = value;
            }
        }

        private static CancellationTokenSource StopServiceHosting
        {
            get
            {
                return stopServiceHosting;
            }
            set
            {
                stopServiceHosting = value;
            }
        }

        /// <summary>
        /// Readable inside the assembly, but only assignable from within this class.
        /// </summary>
        internal static IBlobStorageProvider BlobStorageProvider
        {
            get
            {
                return blobStorageProvider;
            }
            private set
            {
                blobStorageProvider = value;
            }
        }

        internal static IGrpcServer Server { get; private set; }

        internal static int GrpcPort { get; private set; }

        internal static string? WorkingTempDir { get; set; }

        private static void StartGrpcServer()
        {
            LogInfoCall.Call(Logger, StringDecryptor.Get(6573), null);
            InternalMarker16.Invoke(GrpcSetupStep2.Invoke(GrpcSetupStep1.Invoke()));
            PluginLogger pluginLogger = InternalMarker18.Invoke(Logger);
            // The same plugin logger goes both to the server and to the value built by
            // InternalMarker50, so server-side logging flows through Logger.
            GrpcServer grpcServer = InstanceHolder140.Invoke(pluginLogger, InternalMarker50.Invoke(pluginLogger), InternalMarker08.Invoke());
            // The bounds 50000 and 50500 are passed to InternalMarker30, and its result goes to
            // InternalMarker19 before any services are registered.
            InternalMarker19.Invoke(InternalMarker30.Invoke(50000, 50500, null));
            // Services are registered under an empty name before the start call, so they are in
            // place when the server starts.
            SharedInstanceHolder14.Call(grpcServer, "", GrpcServiceFactory.Invoke());
            GrpcServerStarter.Invoke(grpcServer);
        }

        private static void MyParentProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                // The sender is cast with as, so a sender that is not a Process gives null to the
                // process ID lookup.
                LogInfoCall.Call(Logger, InstanceHolder028.Invoke(StringDecryptor.Get(6612), (object?)ProcessIdGetter.Call(sender as Process)), null);
                SharedInstanceHolder29.Call(DefaultInstanceHolder03.Invoke());
            }
            catch (Exception exception)
            {
                // Failures are logged rather than rethrown, so no exception escapes the event
                // handler.
                ProtectedMarker39.Call(Logger, StringDecryptor.Get(6677), exception, null);
            }
        }

        private static void WatchForHiddenChecks()
        {
            int processId = ProcessIdGetter.Call(InstanceHolder090.Invoke());
            // The event name embeds the process ID, so each process gets its own event, and
            // another process that builds the same name can signal it.
            string eventName = InstanceHolder028.Invoke(StringDecryptor.Get(8086), (object)processId);
            // The event is auto-reset and starts unsignalled. Nothing is pending at start, and
            // each signal releases one wait before resetting, so one pass runs per signal.
            EventWaitHandle eventWaitHandle = InstanceHolder002.Invoke(false, EventResetMode.AutoReset, eventName);
            try
            {
                // The loop has no exit condition. It ends only when a call inside it throws, and
                // the finally block then runs on the handle.
                while (true)
                {
                    ProtectedMarker54.Call(eventWaitHandle);
                    IConnHiddenCheck connHiddenCheck = HiddenCheckResolver.Invoke();
                    // A null result is skipped, and the loop goes back to waiting.
                    if (connHiddenCheck != null)
                    {
                        LogInfoCall.Call(Logger, StringDecryptor.Get(8171), null);
                        InstanceHolder083.Call(connHiddenCheck);
                    }
                }
            }
            finally
            {
                if (eventWaitHandle != null)
                {
                    ProtectedMarker13.Call(eventWaitHandle);
                }
            }
        }

        private static bool IsMatchingName(string name)
        {
            // The comparison uses the invariant culture and ignores case, so names that differ
            // only in casing still match.
            return StringEqualsCall.Call(name, StringDecryptor.Get(8244), StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
