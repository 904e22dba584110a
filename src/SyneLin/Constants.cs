namespace SyneLin
{
    /// <summary>Names of folders and storage providers shared by the suite's applications.</summary>
    public static class Constants
    {
        /// <summary>Folder of the suite under the local application data.</summary>
        public const string SyneLinTempDirName = "SyneLin";

        /// <summary>Folder of the working sets' temporary files, under <see cref="SyneLinTempDirName"/>.</summary>
        public const string WsTempDirName = "TempWS";

        /// <summary>Folder of the connection project settings, under the settings source folder.</summary>
        public const string CCM_ProjectSettingsDir = "ProjectSettings";

        /// <summary>Id of the blob storage provider holding the connections of a project.</summary>
        public const string ConnectionBlobStorageProvider = "Connections";

        /// <summary>Id of the blob storage provider of the project itself.</summary>
        public const string ProjectBlobStorageProviderId = "Project";

        /// <summary>Folder of the report template gallery.</summary>
        public const string Gallery = "Gallery";

        /// <summary>Arguments the Tekla Structures plug-in passes to the connection export (compared ignoring case).</summary>
        public const string TeklaPrideZaExportModifiedArgs = "ExportModifiedSettings";

        public const string TeklaPrideZaExportEndpointsArg = "ExportEndpoints";

        public const string TeklaPrideZaExportWeldsArg = "ExportWelds";

        public const string TeklaPrideZaExportModifiedBetweenPhaseArg = "ExportModifiedBetweenPhase";

        public const string TeklaPrideZaExportModifiedArg = "ExportModified";

        /// <summary>Export to the file named by the next argument.</summary>
        public const string TeklaPrideZaExportFileArg = "ExportFile";

        /// <summary>Silent setup with the file named by the next argument.</summary>
        public const string TeklaPrideZaSilentSetupArg = "SilentSetup";

        public const string TeklaPrideZaExportOnlyOneArg = "ExportOnlyOne";

        public const string TeklaPrideZaImportProjectArg = "ImportProject";

        public const string TeklaPrideZaCheckUpdateArg = "CheckUpdate";

        /// <summary>Default name of a saved Tekla selection file.</summary>
        public const string DefaultExportFile = "TeklaSelection" + IxvolixFileExtension;

        /// <summary>Extension of a saved Tekla selection file.</summary>
        public const string IxvolixFileExtension = ".ixvolix";

        /// <summary>Save dialog filter of Tekla selection files.</summary>
        public const string IxvolixTeklaFilter = "Tekla selection (*.ixvolix)|*.ixvolix";
    }
}
