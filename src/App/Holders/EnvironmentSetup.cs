/*
 * Performs one-time, process-wide setup. It settles the application directory and stores the value
 * from TempDirProvider in two shared settings, then prepares the UI either standalone or for a
 * supplied WPF Application. Finally it registers units, fastener and MPRL services in the Unity
 * container returned by InstanceHolder075, with the storage-related steps all driven by the chosen
 * storage type. A static flag set after the last step makes any later call throw.
 */
using SyneLin.Common;
using SyneLin.ConnectionService.Service;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using Unity;

namespace App.Holders
{
    internal static class EnvironmentSetup
    {
        private static bool initialized;
        internal static void Initialize(string? appDirectory = null, System.Windows.Application? application = null, SyneLin.MprlModel.StorageManager.StorageType storageType = SyneLin.MprlModel.StorageManager.StorageType.MySql, bool useRemoteConFemSolver = false)
        {
            // Because the flag is set only at the very end, a call that fails partway leaves it
            // false, and Initialize can be called again.
            if (initialized)
            {
                throw DefaultInstanceHolder08.Invoke(StringDecryptor.Get(6502));
            }
            InstanceHolder006.Invoke(true);
            // When this check on the given directory passes, the directory is replaced by the
            // value from InternalMarker13, and every later step uses the replacement.
            if (InternalMarker26.Invoke(appDirectory))
            {
                appDirectory = InternalMarker13.Invoke();
            }
            InstanceHolder136.Invoke(appDirectory);
            InstanceHolder116.Invoke(appDirectory);
            ConnectionSrvSingleton.AppTempDir = TempDirProvider.Invoke(appDirectory);
            // Both singletons end up sharing one directory value.
            SettingsStorage.AppMainDir = ConnectionSrvSingleton.AppTempDir;
            if (!InstanceHolder031.Invoke(appDirectory))
            {
                _ = DirectoryCreator.Invoke(InstanceHolder087.Invoke());
            }
            if (application == null)
            {
                StandaloneUiSetup.Invoke(false);
            }
            else
            {
                ApplicationUiSetup.Invoke(application, -1);
            }
            UnitsProvider unitsProvider = InstanceHolder013.Invoke();
            _ = InstanceHolder075.Invoke().RegisterInstance<IUnitsProvider>((IUnitsProvider)unitsProvider);
            // Resolving the factory and then registering the resolved object makes later resolves
            // of FastenerLibFactory return this same instance.
            FastenerLibFactory fastenerLibFactory = InstanceHolder075.Invoke().Resolve<FastenerLibFactory>(System.Array.Empty<Unity.Resolution.ResolverOverride>());
            _ = InstanceHolder075.Invoke().RegisterInstance<FastenerLibFactory>(fastenerLibFactory);
            InstanceHolder077.Invoke(storageType);
            IMprlManager mprlManager = InternalMarker41.Invoke(storageType);
            _ = InstanceHolder075.Invoke().RegisterInstance<IMprlManager>(mprlManager);
            InstanceHolder038.Invoke(storageType, null);
            ConModeler.ConModelerDataProviderSingleton.UseRemoteConFemSolver = useRemoteConFemSolver;
            initialized = true;
        }
    }
}
