/*
 * Keeps a JSON-backed persistence store for one model folder. The constructor reads
 * bimapi-data.json from that folder into a JsonPersistence when the file exists, Persistence hands
 * that same object to callers, and Initialize writes its current contents back to the file.
 */
using PrideZa.BimImporter.Persistence;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using System.IO;

namespace App.Singletons
{
    internal class BimDataStore : IPersistenceHost
    {
        /// <summary>
        /// Joined to the folder passed to the constructor, so each model folder has its own data
        /// file.
        /// </summary>
        private const string fileName = "bimapi-data.json";

        private readonly string filePath;
        private readonly JsonPersistence impl;

        public BimDataStore(string modelPath)
        {
            _logger.LogMethodEnter("PrideZa.AdditionalPersistElementInfo", null);

            filePath = Path.Combine(modelPath, fileName);

            impl = new JsonPersistence(new PluginLogger(_logger));

            // Runs after impl is assigned because LoadFromFile reads into it; if no file exists,
            // the store stays as newly constructed.
            LoadFromFile();
        }

        private static readonly IIdeaLogger _logger
            = IdeaLogger.CreateLogger(PrideZa.Diagnostics.Log_Names.BimApi_Importer_TeklaStructure, LoggerCreationOptions.Default);

        public IPersistence Persistence => impl;

        public void Initialize()
        {
            _logger.LogMethodEnter("PrideZa.AdditionalPersistElementInfo", null);
            // FileMode.Create replaces any existing file, so the file then holds only the current
            // saved state.
            using (FileStream fileStream = File.Open(filePath, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    impl.Save(writer);
                }
            }
        }

        private void LoadFromFile()
        {
            _logger.LogMethodEnter("PrideZa.AdditionalPersistElementInfo", null);
            if (File.Exists(filePath))
            {
                // FileShare.Read lets other readers open the file during loading but keeps writers
                // out until the stream is closed.
                using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        impl.Load(reader);
                    }
                }
            }
        }
    }
}
