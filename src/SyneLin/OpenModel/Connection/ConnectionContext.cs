using System.Collections.Generic;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>The library (MPRL) managers of the connection links, one a storage type.</summary>
    public static class ConnectionContext
    {
        private static readonly Dictionary<StorageType, MPRL.IMprlManager> mprlManagers = new Dictionary<StorageType, MPRL.IMprlManager>();

        /// <summary>The manager set for <paramref name="storageType"/>; one on that storage is made and set if none is.</summary>
        public static MPRL.IMprlManager GetMprlManager(StorageType storageType)
        {
            lock (mprlManagers)
            {
                if (!mprlManagers.TryGetValue(storageType, out MPRL.IMprlManager manager) || manager == null)
                {
                    manager = new MprlManager.MprlManager(storageType);
                    mprlManagers[storageType] = manager;
                }

                return manager;
            }
        }

        /// <summary>Sets the manager of <paramref name="storageType"/>; null clears it.</summary>
        public static void SetMprlManager(StorageType storageType, MPRL.IMprlManager manager)
        {
            lock (mprlManagers)
            {
                mprlManagers[storageType] = manager;
            }
        }
    }
}
