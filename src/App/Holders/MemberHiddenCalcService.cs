/*
 * Sets up a shared Unity container once per process and then calls a member-hidden calculator
 * through a logging wrapper. ContainerBootstrap.Initialize must run first. It configures temp
 * folders, storage and application mode, then registers units, MPRL, project, connection,
 * calculation and model-builder services, ending with IMemberHiddenCheck mapped to
 * MemberProjCalculator. MemberHiddenCheckClient resolves that interface from the container
 * returned by Sentinel46 and forwards each call, logging failures before rethrowing them.
 * WsCallbackAdapter passes progress and exceptions to a ProgressSender, but only when Holder129
 * yields a non-empty value.
 */
using CI.GraphicModel;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.Plugin;
using PrideZa.Public;
using PrideZa.Structure.Services;
using Sentry;
using System;
using Unity;

namespace App.Holders
{
    internal static class ContainerBootstrap
    {
        /// <summary>
        /// Set only on the last line of Initialize. A failure partway through leaves it false, so a
        /// retry reruns every step, including registrations already made.
        /// </summary>
        private static bool initialized;

        internal static void Initialize(string tempDirectory = null, System.Windows.Application application = null, SyneLin.MprlModel.StorageManager.StorageType storageType = SyneLin.MprlModel.StorageManager.StorageType.Rhino, bool useRemoteConFemSolver = false)
        {
            // A second call after a successful run throws the exception that Holder088 builds, so
            // the container is configured at most once.
            if (initialized)
            {
                throw Holder088.Invoke(ResourceStrings.Get(109));
            }

            String s = GetSeatStatus();

            Sentinel131.Invoke(true);
            SyneLin.Connections.Model.ConnectionModel.ApplicationMode = 1;
            Sentinel106.Invoke(true);

            // Both null and "" take the default path: LocalApplicationData combined with the two
            // constant subfolder names.
            if (string.IsNullOrEmpty(tempDirectory))
            {
                tempDirectory = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), SyneLin.Constants.SyneLinTempDirName, SyneLin.Constants.WsTempDirName);
            }

            Holder126.Invoke(tempDirectory);
            Holder098.Invoke(tempDirectory);

            if (!Sentinel29.Invoke(tempDirectory))
            {
                Sentinel40.Invoke(Sentinel122.Invoke());
            }

            // Without a WPF Application, Sentinel123 is called with false; otherwise Sentinel132
            // receives the application and -1.
            if (application == null)
            {
                Sentinel123.Invoke(false);
            }
            else
            {
                Sentinel132.Invoke(application, -1);
            }

            var unitsProvider = Sentinel21.Invoke();
            Sentinel46.Invoke().RegisterInstance<SyneLin.Common.IUnitsProvider>(unitsProvider);

            // In Unity, resolving an unregistered concrete class builds a new object each time.
            // Registering the resolved instance makes later resolves return this same object.
            var fastenerFactory = Sentinel46.Invoke().Resolve<SyneLin.WsLibCssService.FastenerLibFactory>();
            Sentinel46.Invoke().RegisterInstance<SyneLin.WsLibCssService.FastenerLibFactory>(fastenerFactory);

            // The same storageType drives Holder025, the MPRL manager and Sentinel62, so all three
            // agree on one storage kind.
            Holder025.Invoke(storageType);
            var mprlManager = Sentinel129.Invoke(storageType);
            Sentinel46.Invoke().RegisterInstance<SyneLin.MPRL.IMprlManager>(mprlManager);

            Sentinel62.Invoke(storageType, null);

            // This static is set before any calculation service is resolved, so those services see
            // the chosen solver mode.
            ConModeler.ConModelerDataProviderSingleton.UseRemoteConFemSolver = useRemoteConFemSolver;

            var container = Sentinel46.Invoke();

            var srvCfg = Holder093.Invoke();
            // The config is switched to OtherApp mode before it is registered, so resolvers never
            // see it in another mode.
            SingletonHolder27.Call(srvCfg, PrideZa.AppAutomation.ApplicationMode.OtherApp);
            PrideZa.AppAutomation.IApplicationConfig applicationConfig = srvCfg;
            container.RegisterInstance<PrideZa.AppAutomation.IApplicationConfig>(applicationConfig);

            // The repository factory is built from the MPRL manager registered above, so both
            // share one manager instance.
            var factory = Holder082.Invoke(mprlManager);
            container.RegisterInstance<PrideZa.ILibEntityReposFactory>(factory);

            // RegisterType with no lifetime manager is transient in Unity, so every Resolve of
            // these interfaces creates a new object.
            container.RegisterType<PrideZa.IProjectFactory, PrideZa.ProjectFactory>();

            container.RegisterType<SyneLin.Connections.IConnectionCommandFactory, SyneLin.ConnectionBuilder.ConnectionCommandFactory>();
            container.RegisterType<SyneLin.ConnectionBuilder.IScriptEngineFactory, SyneLin.ConnectionBuilder.ScriptEngineFactory>();
            container.RegisterType<SyneLin.Connections.IConnectionBuilder, SyneLin.ConnectionBuilder.ConnectionBuilder>();

            container.RegisterType<PrideZa.Structure.Services.ICalculationService, PrideZa.Structure.Services.CalculationService>();
            container.RegisterType<PrideZa.Structure.Services.ICheckService, PrideZa.Structure.Services.CheckService>();
            container.RegisterType<PrideZa.Structure.Services.IExternalCheckService, PrideZa.SMember.Service.RCS.ExternalCheckService>();

            // The delegate ignores the container argument and runs Sentinel108 with null on each
            // resolve.
            container.RegisterFactory<IBlobStorageProvider>(unityContainer => Sentinel108.Invoke(null));
            // RegisterSingleton makes every resolve of IConnDataContractUpdate2 return one shared
            // ConnDataContractUpdate.
            container.RegisterSingleton<IConnDataContractUpdate2, ConnDataContractUpdate>();

            Sentinel97.Invoke(container);

            // These three resolves depend on the registrations above and must stay after them.
            var geometryBuilder = Sentinel15.Invoke(
                container.Resolve<SyneLin.Connections.IConnectionBuilder>(),
                container.Resolve<SyneLin.ConnectionBuilder.IScriptEngineFactory>(),
                container.Resolve<IConnDataContractUpdate2>());
            var loadingBuilder = Sentinel28.Invoke();
            var modelBuilder = Holder110.Invoke(geometryBuilder, loadingBuilder);
            container.RegisterInstance<GALVENO.StructModel.Structure.IModelBuilderService<GALVENO.StructModel.Structure.ISubStructure, GALVENO.StructModel.Structure.ISubStructureGeometry,
                GALVENO.StructModel.Structure.ISubStructureLoading, System.Object, System.Object>>(modelBuilder);

            // MemberHiddenCheckClient's constructor resolves this mapping, so clients can only be
            // created after Initialize reaches this line.
            container.RegisterType<PrideZa.Plugin.IMemberHiddenCheck,
                PrideZa.MemberHiddenCalculator.MemberProjCalculator>();

            initialized = true;
        }

        /// <summary>
        /// Creates the seat-status provider through LicenseObjectFactory and returns the string
        /// Sentinel64 produces for it.
        /// </summary>
        private static string GetSeatStatus()
        {
            ISeatStatusProvider licenseProvider = PrideZa.License.Tools.LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
            string s = Sentinel64.Invoke(licenseProvider);
            return s;
        }
    }

    /// <summary>
    /// Wraps the container's IMemberHiddenCheck. Each call is logged first, and exceptions from
    /// OpenProject, Calculate and Cancel are logged and rethrown.
    /// </summary>
    internal class MemberHiddenCheckClient : IMemberHiddenCheck, IDisposable
    {
        /// <summary>
        /// Static, so one viewport from Sentinel37 is created when the type initializes and is
        /// shared by all instances.
        /// </summary>
        private static IViewport viewport;
        private IIdeaLogger logger;
        private IMemberHiddenCheck memberCalculator;
        private bool disposed;

        static MemberHiddenCheckClient()
        {
            viewport = Sentinel37.Invoke();
        }

        /// <summary>
        /// Unity cannot construct an interface with no registration, so Resolve throws if
        /// Initialize has not run.
        /// </summary>
        public MemberHiddenCheckClient()
        {
            logger = SingletonHolder22.Invoke(ResourceStrings.Get(604), default(LoggerCreationOptions));
            this.MemberCalculator = Sentinel46.Invoke().Resolve<PrideZa.Plugin.IMemberHiddenCheck>();
        }

        private IMemberHiddenCheck MemberCalculator
        {
            get
            {
                return this.memberCalculator;
            }
            set
            {
                this.memberCalculator = value;
            }
        }

        public void OpenProject(string projectLocation)
        {
            logger.LogDebug(Holder015.Invoke(ResourceStrings.Get(180), projectLocation));
            try
            {
                this.MemberCalculator.OpenProject(projectLocation);
            }
            catch (System.Exception ex)
            {
                SentryId sentryId = logger.LogException(ResourceStrings.Get(235), ex);
                // A bare throw keeps the original stack trace after the exception is logged.
                throw;
            }
        }
        public string Calculate(int subStructureId)
        {
            logger.LogDebug(Holder015.Invoke(ResourceStrings.Get(298), subStructureId.ToString()));
            // Holder127 runs before the try block. If it throws, the finally block and Sentinel53
            // are skipped.
            Holder127.Invoke(this);
            try
            {
                return this.MemberCalculator.Calculate(subStructureId);
            }
            catch (System.Exception ex)
            {
                SentryId sentryId = logger.LogException(ResourceStrings.Get(349), ex);
                throw;
            }
            finally
            {
                // Runs after both a returned result and an exception, so Sentinel53 always follows
                // a calculation that got past Holder127.
                Sentinel53.Invoke();
            }
        }
        public void Cancel()
        {
            try
            {
                logger.LogDebug(ResourceStrings.Get(408));
                // After Dispose the calculator is null, so Cancel then does nothing instead of
                // throwing.
                if (this.MemberCalculator != null)
                {
                    this.MemberCalculator.Cancel();
                }
            }
            catch (Exception ex)
            {
                SentryId sentryId = logger.LogException(ResourceStrings.Get(441), ex);
                throw;
            }
        }
        /// <summary>
        /// Unlike the other calls, failures here are logged through SingletonHolder07 and
        /// swallowed, so closing never throws to the caller.
        /// </summary>
        public void CloseProject()
        {
            logger.LogDebug(ResourceStrings.Get(494));
            try
            {
                this.MemberCalculator.CloseProject();
            }
            catch (System.Exception ex)
            {
                SentryId sentryId = SingletonHolder07.Call(logger, ResourceStrings.Get(539), ex, null);
            }
        }

        protected virtual void Dispose3(bool disposing)
        {
            // Repeated calls do nothing. With disposing false, only the flag is set and the
            // calculator is kept.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The calculator is disposed only if it implements IDisposable. It is nulled
                    // either way.
                    if (this.MemberCalculator is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                    this.MemberCalculator = null;
                }
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose3(true);
        }
    }

    /// <summary>
    /// Implements IWsCallback by forwarding to an optional ProgressSender. If no sender was
    /// created, every Raise method does nothing.
    /// </summary>
    internal class WsCallbackAdapter : SyneLin.Common.IWsCallback, IDisposable
    {
        private readonly PrideZa.Plugin.ProgressSender progressSender;
        /// <summary>
        /// Static, so all adapters share one value, read and written through ClienId.
        /// </summary>
        private static string clientId;
        private bool disposed;

        public WsCallbackAdapter()
        {
            // A sender is created only for a non-empty Holder129 result. Holder129 is called again
            // to build it.
            if (!string.IsNullOrEmpty(Holder129.Invoke()))
            {
                this.progressSender = new PrideZa.Plugin.ProgressSender(Holder129.Invoke());
                Sentinel49.Call(this.progressSender);
            }
        }

        /// <summary>
        /// Static and created once when the type initializes. Dispose2 uses it to log failures.
        /// </summary>
        private static IIdeaLogger logger = SingletonHolder22.Invoke(ResourceStrings.Get(780), default(LoggerCreationOptions));

        internal static string ClienId
        {
            get
            {
                return clientId;
            }
            set
            {
                clientId = value;
            }
        }

        public event EventHandler CancellationEvent;

        public void RaiseException(string function, Exception exception)
        {
            if (progressSender != null)
            {
                progressSender.RaiseException(function, exception);
            }
        }

        public void RaiseProgress(double percent, string message)
        {
            if (progressSender != null)
            {
                progressSender.RaiseProgress(percent, message);
            }
        }

        public void RaiseProgress(double percent, string message, string iteration)
        {
            if (progressSender != null)
            {
                progressSender.RaiseProgress(percent, message, iteration);
            }
        }

        public void RaiseHeader(string header)
        {
        }

        internal void RaiseCancellation()
        {
            // Copying the delegate first keeps a handler that unsubscribes after the null check
            // from causing a null invocation.
            EventHandler handler = this.CancellationEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void Dispose2(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Errors from the sender's Dispose are logged and swallowed, so disposed is
                    // still set to true.
                    if (this.progressSender != null)
                    {
                        try
                        {
                            this.progressSender.Dispose();
                        }
                        catch (Exception ex)
                        {
                            Holder001.Call(logger, ResourceStrings.Get(701), ex, null);
                        }
                    }
                }

                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose2(true);
        }
    }
}
