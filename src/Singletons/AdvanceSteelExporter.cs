/*
 * Exports connection data from an Advance Steel model selection. The constructor makes sure a WPF
 * Application with a main window exists, registers that window with the window manager and hooks
 * assembly resolution to the static IdeaInstallDir. PickSelection checks a licence serial, gathers
 * the selected connection items and nodes, clears cached connection data and, unless told
 * otherwise, switches instance and collects beams. CreateContract converts the descriptor with a
 * progress control; if items are reported missing, it shows the report and converts again. Dispose
 * unhooks the assembly resolver, so each instance should be disposed.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using ConModeler.Data;
using SyneLin.AdvanceSteel;
using SyneLin.ConversionSupportUI;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.IO;
using System.Windows;
using System.Linq;
using SyneLin.WsLibCssService;

namespace Singletons
{
	/// <summary>
	/// Holds no model data itself; the selection lives in the SelectionDescriptor passed between
	/// methods.
	/// </summary>
	internal class AdvanceSteelExporter : IDisposable
	{
		/// <summary>
		/// Guards Dispose so the resolver is unhooked at most once.
		/// </summary>
		private bool _disposed = false;

		private IIdeaLogger _logger = LoggerProvider.GetLogger("AdvanceSteelExporter", default(LoggerCreationOptions));

        internal AdvanceSteelExporter(CodeType designCode)
        {
            DesignCode = designCode;
            // there is no Application class instance in case of when running through -R parameter
            // if the Idea is started for sure out of the Advance Steel (no Application instance)
            // the joins UI and exceptions UI are not accessible for new application style
            // the current application could be available incorrectly, in that case we must indicate no host window
            if (System.Windows.Application.Current == null)
            {
                // create application object
                new System.Windows.Application();
                // create shutdown on close window
                System.Windows.Application app = System.Windows.Application.Current;
                // The hidden window is zero-sized, borderless, topmost and absent from the
                // taskbar, so it can act as owner for the report windows without being seen.
                System.Windows.Window dummyHostWindow = new System.Windows.Window();
                dummyHostWindow.Width = 0;
                dummyHostWindow.Height = 0;
                dummyHostWindow.AllowsTransparency = false;
                dummyHostWindow.WindowStyle = WindowStyle.None;
                dummyHostWindow.ShowInTaskbar = false;
                dummyHostWindow.Topmost = true;
                app.MainWindow = dummyHostWindow;
            }

            // Reached on both paths, so the registered window is either the host's existing main
            // window or the hidden one created above.
            WindowManager.Engine.LoadMainWindow(Application.Current.MainWindow);
            // The handler reads the static IdeaInstallDir, so that value must be set before an
            // assembly fails to load; Dispose removes the handler.
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveManagedInstalledAssembly);
        }

        internal CodeType DesignCode { get; set; }

        static internal string GetCodeIdentifier()
        {
            // Returns the same static value as IdeaInstallDir, null until a caller sets it.
            return IdeaInstallDir;
        }

        public string GetDesignCodeName()
        {
            // Goes up two levels from the data folder path, e.g. "X:\a\b\c" gives "X:\a\b" and
            // then "X:\a"; a trailing separator makes the first step drop only that separator.
            return Path.GetDirectoryName(Path.GetDirectoryName(CP.Licensing.IdeaPathResolver.AdvanceSteelDataFolder()));
        }

        /// <summary>
        /// Get descriptor of model items
        /// Function is the trigger for the connection dataflow to Idea
        /// </summary>
        /// <param name="doSelectAll">True if the all items in the model should be selected</param>
        /// <param name="isInstanceForced">True if the selection of the last instance should not be created</param>
        /// <returns>Selection of items from AS model</returns>
        internal SelectionDescriptor PickSelection(bool doSelectAll = false, bool isInstanceForced = false)
        {
            // Filled through the ref argument; the cast to uint below throws if the boxed value is
            // not a uint, and the catch turns that into a null result.
            object serialNumber = null;
            try
            {
                // init licencing engine
                var seatStatusProvider = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
                LicenseEngine.Init(seatStatusProvider, null);
                // check the application serian number
                bool hasSerial = SeatTrialVerifier.hasSerialNumber(Dll.license_item_code.GetModuleHandle(), 1034, ref serialNumber);
                if (serialNumber == null || (uint)serialNumber == 0)
                {
                    throw new Exception(XlError.GetErrorMesage(XlError.IdeaLicenceError));
                }
            }
            catch (Exception)
            {
                // Every failure in the licence check, including the licence error thrown above, is
                // logged and ends the pick with null, which ExportContract treats as an abort.
                Logger.Info(XlError.GetErrorMesage(XlError.IdeaModuleError));
                return null;
            }

            _logger.LogDebug("GetSelection");
            SelectionDescriptor descriptor = new SelectionDescriptor();
            descriptor.SelectedConnectionItems = ACHelpers.GetConnectionItemsFromSelection();
            descriptor.SelectedNodes = ACHelpers.GetNodesFromSelection();

            // Refers to the same object as descriptor, not a copy.
            var instances = descriptor;

            // Runs whatever isInstanceForced is, so the cache is cleared even if the instance
            // switch then fails.
            ConnectionDataCache.DeleteDataStructures();
            if (!isInstanceForced)
            {
                try
                {
                    instances.DoPerformInstanceSwitch = InstanceManager.PerformInstanceSwitch("Selection", 0);
                }
                catch (Exception exception)
                {
                    // A failed switch is logged and ends the pick with null, after the cache has
                    // already been cleared.
                    Sentry.SentryId sentryId = _logger.LogError("PerformInstanceSwitch", exception);
                    return null;
                }
                Logger.Info("Io scene was setup.");

                instances.InstanceSwitch = InstanceManager.ConvertInstanceSetup();
                // Beams are collected only on this path; with isInstanceForced set, the Beams list
                // is left as the descriptor was created.
                AddBeamsToSelection(instances);
            }

            if (!doSelectAll)
            {
                Logger.Info("Init model data");
                // The doSelectAll flag has no other effect here; it only skips loading the initial
                // model data.
                instances.InitialModelData = HelperAS.GetInitialModelData();
            }
            return instances;
        }

        public static void AddBeamsToSelection(SelectionDescriptor descriptor)
        {
            // Ids that do not resolve are skipped, and object types other than the three beam
            // kinds are ignored. Beams is appended to and never cleared, so a second call on the
            // same descriptor adds the same beams again.
            foreach (ObjectId itemId in descriptor.SelectedConnectionItems)
            {
                FilerObject item = FilerObject.GetInstance(itemId);
                if (item == null)
                {
                    continue;
                }
                FilerObject.eObjectType objType = item.ObjectType;
                switch (objType)
                {
                    case FilerObject.eObjectType.kBeam:
                        Beam beam = item as Beam;
                        descriptor.Beams.Add(beam);
                        break;
                    case FilerObject.eObjectType.kCompoundStraightBeam:
                        CompoundStraightBeam csBeam = item as CompoundStraightBeam;
                        descriptor.Beams.Add(csBeam);                        
                        break;
                    case FilerObject.eObjectType.kPolyBeam:
                        PolyBeam polyBeam = item as PolyBeam;
                        descriptor.Beams.Add(polyBeam);
                        break;
                }
            }
        }

        /// <summary>
        /// Get connection data for the current selection of connection items
        /// </summary>
        internal ConDataContract ExportSelectionContract(SelectionDescriptor descriptor)
        {
            // Refreshes only the connection items from the current selection; the nodes already in
            // the descriptor are kept.
            descriptor.SelectedConnectionItems = ACHelpers.GetConnectionItemsFromSelection();
            AddBeamsToSelection(descriptor);
            return CreateContract(descriptor);
        }

        internal ConDataContract ExportContract(bool doSelectAllItems = false)
        {
            // Passes false for isInstanceForced, so the instance switch and beam collection always
            // run on this path.
            SelectionDescriptor selDescriptor = PickSelection(doSelectAllItems, false);
            if (selDescriptor == null)
            {
                return null;
            }
            return CreateContract(selDescriptor);
        }

        /// <summary>
        /// Get connection data for selected AS model objects
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        internal ConDataContract CreateContract(SelectionDescriptor descriptor)
        {
            ConDataContract connectionData = null;
            DataConverter dataConventer = new DataConverter();
            ReadSettings readSettings = dataConventer.ReadSettings(descriptor.SelectedConnectionItems, descriptor.Beams, descriptor.SelectedNodes);
            // The country code is parsed from the design code's enum name, so Enum.Parse throws if
            // the two enums don't share that name.
            MissingItemsReport report = new MissingItemsReport(MissingItemsReport.AdvanceSteelID, (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), DesignCode.ToString()));

            // The using block disposes the progress control on every exit, including the early
            // null return.
            using (ProgressControl control = new ProgressControl(DesignCode))
            {
                connectionData = control.GenerateConnectionData(readSettings, report);

                if (MissingItemsReport.HasAnyMissingItem(report))
                {
                    // The static flag makes the resource dictionary be added once per process;
                    // EnsureResourcesLoaded uses the same guard.
                    if (!IdeaConCheckCmdBase.ResourcesInitialized)
                    {
                        IdeaConCheckCmdBase.AddDictionaryToApplication();
                        IdeaConCheckCmdBase.ResourcesInitialized = true;
                    }
                    Logger.ControlCreated(Application.Current.MainWindow);
                    // When the report is not accepted, the first conversion result is discarded
                    // and null is returned; ControlShutdown runs on both branches.
                    if (!ReportManager.ProcessReport(report, Application.Current.MainWindow))
                    {
                        Logger.ControlShutdown(Application.Current.MainWindow);
                        return null;
                    }
                    Logger.ControlShutdown(Application.Current.MainWindow);
                    // Settings are read again after the report is processed, so the second
                    // conversion works from fresh settings.
                    readSettings = dataConventer.ReadSettings(descriptor.SelectedConnectionItems, descriptor.Beams, descriptor.SelectedNodes);
                    connectionData = control.GenerateConnectionData(readSettings, null);    // the second conversion could not be interrupted by the user request because there is no impact to the connection job.
                }
            }

            return connectionData;
        }

		/// <summary>
		/// Static, shared by the assembly resolver and GetCodeIdentifier across all instances.
		/// </summary>
		public static string IdeaInstallDir { get; set; }

        /// <summary>
        /// Show the custom exception viewer
        /// </summary>
        internal void EnsureResourcesLoaded()
        {
            // Ensures the resources before the report window is created, then adds or shows the
            // Advance Steel report window over the main window.
            if (!IdeaConCheckCmdBase.ResourcesInitialized)
            {
                IdeaConCheckCmdBase.AddDictionaryToApplication();
                IdeaConCheckCmdBase.ResourcesInitialized = true;
            }
            Logger.ControlCreated(Application.Current.MainWindow);
            ReportManager.AddOrShowReportWindow(MissingItemsReport.AdvanceSteelID, Application.Current.MainWindow);
            Logger.ControlShutdown(Application.Current.MainWindow);
        }

        /// <summary>
        /// Resolving of Managed Installed Assembly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static System.Reflection.Assembly ResolveManagedInstalledAssembly(object sender, ResolveEventArgs args)
        {
            try
            {
                var requestedAssembly = new System.Reflection.AssemblyName(args.Name);
                var assemblyPath = Path.Combine(IdeaInstallDir, requestedAssembly.Name + ".dll");

                if (File.Exists(assemblyPath))
                    return System.Reflection.Assembly.LoadFrom(assemblyPath);
            }
            catch (Exception)
            {
            }
            // Null tells the runtime this handler could not supply the assembly; a null
            // IdeaInstallDir makes Path.Combine throw, and the empty catch also leads here.
            return null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);            
            // Finalization is suppressed because Dispose has already done the cleanup.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // A new delegate for the same static method compares equal to the one added in
                    // the constructor, so this removes that subscription.
                    System.AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveManagedInstalledAssembly);
                }
                _disposed = true;
            }
        }

        #endregion

    }
}
