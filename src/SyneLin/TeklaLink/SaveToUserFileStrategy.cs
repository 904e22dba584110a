/*
 * Turns the current Tekla selection into an open model, merges it with backup and update data from
 * the connection service, and builds a project data contract. It then asks the user for a file
 * path and saves the contract there. WriteProject runs this whole path, and WriteProjectToFile
 * does the save with GetAppTempDir as its working folder. A cancelled dialog and any exception
 * thrown inside the try block both end with an empty string as the result.
 */
namespace SyneLin.TeklaLink
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Markup;
    using Autofac;
    using ConModeler.Data;
    using Controls.ControlBase;
    using SyneLin.ConReports.HtmlCreator;
    using PrideZa.Backup;
    using PrideZa.BimApi;
    using PrideZa.BIM.Common.View.Backup.Restore;
    using PrideZa.ConnectionEditor.UserControls;
    using PrideZa.ConProjectManager;
    using PrideZa.Diagnostics;
    using PrideZa.License.LicenseLink;
    using PrideZa.OpenModelLink;
    using PrideZa.Plugin;
    using PrideZa.SectionDB;
    using PrideZa.Tekla;
    using PrideZa.TeklaShared;
    using PrideZa.TeklaShared.Descriptors;
    using PrideZa.TeklaShared.TeklaToLORDEREL.Settings;
    using PrideZa.TeklaShared.TeklaToLORDEREL;
    using PrideZa.TeklaShared.TeklaToLORDEREL.Steel;
    using SyneLin.IdeaProject;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Result;
    using SyneLin.ConnectionService.ConnectionServiceInterface;
    using SyneLin.ConnectionService.Service;
    using CommonViewBase.Resources;
    using Microsoft.Win32;
    using Sentry;
    using Tekla.Structures.Model;

    public class SaveToUserFileStrategy : IProjectStorage
    {
        private IIdeaLogger ideaLogger = LoggerFactory.CreateIdeaLogger(Const.LOGGER_PROVIDER_NAME);

        /// <summary>
        /// Returns the chosen file path on success. All conversion work happens before the save
        /// dialog opens, so a cancel still pays for the full conversion.
        /// </summary>
        public string WriteProject(System.Windows.Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection)
        {
            var resultingFileName = string.Empty;

            try
            {
                CountryCode countryCode;
                // Only the seven listed Tekla codes map to their own design codes. Any other value
                // falls back to Eurocode, so CountryCodeDenmark gives Denmark while an unlisted
                // code gives Eurocode.
                switch (teklaSelection.CountryCode())
                {
                    case CountryCodeTekla.CountryCodeUnitedStates:
                        countryCode = CountryCode.USA;
                        break;
                    case CountryCodeTekla.CountryCodeNetherlands:
                        countryCode = CountryCode.Netherlands;
                        break;
                    case CountryCodeTekla.CountryCodeSinapore:
                        countryCode = CountryCode.Singapore;
                        break;
                    case CountryCodeTekla.CountryCodeMalaysian:
                        countryCode = CountryCode.Malaysia;
                        break;
                    case CountryCodeTekla.CountryCodeTaiwan:
                        countryCode = CountryCode.Taiwan;
                        break;
                    case CountryCodeTekla.CountryCodeIndia:
                        countryCode = CountryCode.India;
                        break;
                    case CountryCodeTekla.CountryCodeDenmark:
                        countryCode = CountryCode.Denmark;
                        break;
                    default:
                        countryCode = CountryCode.Eurocode;
                        break;
                }

                TeklaToLORDEREL teklaToLorderel = TeklaToLORDEREL.Create();
                // Both id tables are assigned as new, empty dictionaries before
                // ConvertTeklaToLorderel runs, so each call starts the conversion with empty point
                // and selection tables.
                teklaToLorderel.ConversionPointIdTable = new System.Collections.Concurrent.ConcurrentDictionary<Point, long>();
                teklaToLorderel.ConversionSelectionIdTable = new System.Collections.Concurrent.ConcurrentDictionary<ISelectionObject, long>();
                teklaToLorderel.CountryCode = countryCode;


                SyneLin.OpenModel.OpenModel openModel = teklaToLorderel.ConvertTeklaToLorderel(countryCode);

                ConnectionDescriptor descriptor = teklaSelection.CreateConnectionDescriptor();

                teklaToLorderel.HandleConversionException(openModel, teklaSelection, descriptor);

                System.Collections.Generic.IList<System.Tuple<string, string, string, string>> oldData = null;


                IList<Tuple<string, string, string>> newData = null;
                // The flag is set before CreateInstance so that the instance created in the using
                // block is made with it already set.
                SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
                using (var cs = ConnectionSrvSingleton.CreateInstance())
                {
                    // Only the first connection object's LocalId is sent to the service. If
                    // ObjectsOfConnection is empty, indexing it throws, the catch block runs and
                    // the method returns an empty string.
                    oldData = cs.CompatibleBackUp(openModel.ObjectsOfConnection[0].LocalId);
                    newData = cs.CheckModel4Update(openModel.ObjectsOfConnection[0].LocalId);
                }

                openModel = TeklaToLORDEREL.ReadOpenModel4Update(new SyneLin.ConnectionService.Model.AdjustConnModelData(openModel, oldData, newData, ""));

                OpenModelLink openModelLink = new OpenModelLink();

                OpenModelResult testResults = new OpenModelResult();
                // invalidResults refers to the same object as testResults. Setting ResultOnMembers
                // here therefore fills testResults, which then goes into ConDataContractFromTyped.
                OpenModelResult invalidResults = testResults;
                List<ResultOnMembers> partsInvalidResults = new List<ResultOnMembers>();
                partsInvalidResults.AddRange(TeklaToLORDEREL.GetPartResults());
                invalidResults.ResultOnMembers = partsInvalidResults;

                ConDataContract ideaProjectData =
                    openModelLink.ConDataContractFromTyped(openModel, testResults, 0, null, null, null, null);

                var saveDialog = new SaveFileDialog();
                saveDialog.Title = LocalizationHelper.Localize("String_SaveDialog_Title");
                saveDialog.DefaultExt = ProjectProvider.DefExtension;
                saveDialog.Filter = LocalizationHelper.Localize("String_DialogFilter_IdeaProjectFile");

                // ShowDialog returns a nullable bool. Both false and null count as a cancel, and
                // nothing is written.
                bool? showD = saveDialog.ShowDialog(window);

                if (showD != true)
                {
                    return string.Empty;
                }

                resultingFileName = saveDialog.FileName;
                // The path is logged before the write, so it appears in the log even when saving
                // throws.
                ideaLogger.LogInformation("Location of the saved file:" + resultingFileName);
                bool res = this.WriteProjectToFile(ideaProjectData, resultingFileName);
            }
            catch (Exception ex)
            {
                // The exception is reported in three places: through ideaLogger, in a message box
                // for the user, and through ExceptionHelper.WriteToLog.
                SentryId? rep = ideaLogger.LogException(LocalizationHelper.Localize("Message_Error_CreateNewProject"), ex);
                MessageBox.Show(ExceptionHelper.GetFullMessage(ex, 10));

                bool res = ExceptionHelper.WriteToLog(ExceptionHelper.GetDetailedMessage(ex));

                return string.Empty;
            }

            return resultingFileName;
        }

        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            // Saves to fileName with the application temp folder as its working directory.
            // Reaching the return means SaveTypedDataLocal did not throw, and any exception it
            // raises goes straight to the caller.
            ProjectProvider.SaveTypedDataLocal(ideaProjectData, GetAppTempDir(), fileName, true, from, null);
            return true;
        }

        internal static string GetAppTempDir()
        {
            // Resolves to a "PrideZa" folder under the user's local application data folder. This
            // method only builds the path and does not create the folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");
        }

        internal static string GetProjTempDir()
        {
            // Each call adds a new GUID subfolder, so repeated calls give different paths under
            // the application temp folder. The folder is not created here.
            return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
        }
    }
}
