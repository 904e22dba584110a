/*
 * Imports a structural database file into a serializable BIM model for a project. A JSON
 * persistence object is first loaded from a fixed temporary file in the project's temp directory,
 * if that file exists. The converter then works against a project built on that persistence
 * object. The persistence state is written back to the same file afterwards, so it carries over
 * between imports.
 */
extern alias pluginAdapter;

using System;
using System.IO;
using System.Runtime.InteropServices;
using SyneLin.OpenModel;
using PrideZa.BimExporter;
using PrideZa.BimImporter.Persistence;
using PrideZa.BimImporter.RamDatabase;
using PrideZa.CheckbotPluginApi;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.RamToIdea;
using PrideZa.Services;
using OpenModelHelpers;
using ILogger = PrideZa.Diagnostics.IIdeaLogger;
using pluginLogger = pluginAdapter::PrideZa.Diagnostics.PluginAdapter;
using RamDatabase = PrideZa.RamToIdea.RamDatabase;
using Project = PrideZa.BimImporter.Project;

namespace ValroTra
{
    internal class BitmapSerializer : IRamImportService
    {
        private readonly ILogger log = LoggerProvider.GetLogger("checkbot.ram_import", default(LoggerCreationOptions));

        public BitmapSerializer()
        {
        }

        public ModelBIM ImportDatabase(SyneLin.IIdeaProject ideaProject, string filePath)
        {
            var logger = new pluginLogger.PluginLogger(log);

            var emptyModel = new JsonPersistence(logger);
            string fileEmpty = GetTmpPath(ideaProject);
            OpenEmptyModel(emptyModel, fileEmpty);

            var project = new Project(logger, emptyModel);

            try
            {
                // The country code drives both how the database is loaded and how the converted
                // model is serialized.
                var countryCode = CountryCodeHelper.ConvertCountryCode(ideaProject.Properties.Filter);
                using (RamDatabase db = RamDatabase.LoadRamDatabase1(filePath, countryCode))
                {
                    try
                    {
                        return new RamToIdeaConverter(db)
                            .Convert(project, logger, null, null, null, null)
                            .ToSerializable(countryCode);
                    }
                    catch (COMException)
                    {
                        string function = null;
                        string message = null;
                        int errorCode = 0;
                        // On a COM failure the database is asked for its last error details, but
                        // only the message is rethrown; the function name and error code are
                        // dropped.
                        db.GetLastError(ref function, ref message, ref errorCode);
                        throw new ArgumentException(message);
                    }
                }
            }
            finally
            {
                // Runs even when loading or conversion throws; an exception raised while writing
                // here replaces the original one.
                WriteEmptyModelFile(emptyModel, fileEmpty);
            }
        }

        private static void WriteEmptyModelFile(JsonPersistence emptyModel, string fileEmpty)
        {
            // File.Create truncates an existing file, so the previous contents are fully replaced.
            using (FileStream tmpStream = File.Create(fileEmpty))
            {
                emptyModel.Write(tmpStream);
            }
        }

        private static void OpenEmptyModel(JsonPersistence emptyModel, string fileEmpty)
        {
            // A missing file leaves the persistence object as freshly constructed, as on a
            // project's first import.
            if (File.Exists(fileEmpty))
            {
                using (FileStream stream = File.OpenRead(fileEmpty))
                {
                    emptyModel.Read(stream);
                }
            }
        }

        private string GetTmpPath(SyneLin.IIdeaProject ideaProject)
        {
            // The file name is fixed, so every import for the same project shares one file.
            return Path.Combine(ideaProject.Properties.TempDirectory, "tmp.prideZa");
        }
    }
}
