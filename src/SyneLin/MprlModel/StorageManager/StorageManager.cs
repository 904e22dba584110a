using System.Collections.Generic;

namespace SyneLin.MprlModel.StorageManager
{
    /// <summary>Hands out the library (MPRL) storages, one a storage type, made on first request.</summary>
    public class StorageManager
    {
        private readonly Dictionary<StorageType, IStorage> storages = new Dictionary<StorageType, IStorage>();

        public static StorageManager Instance { get; } = new StorageManager();

        /// <summary>The storage type a manager made without one uses.</summary>
        public static StorageType DefaultStorageType { get; set; } = StorageType.Local;

        /// <summary>The storage of type <paramref name="storageType"/>.</summary>
        public IStorage GetStorageByType(StorageType storageType)
        {
            lock (storages)
            {
                if (!storages.TryGetValue(storageType, out IStorage storage))
                {
                    storage = new MemoryStorage();
                    storages.Add(storageType, storage);
                }

                return storage;
            }
        }
    }
}
