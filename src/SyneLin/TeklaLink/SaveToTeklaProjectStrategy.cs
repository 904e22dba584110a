/*
 * Writes a connection project for the user's Tekla selection. The file name comes from the sorted
 * joint numbers of the selected beams. The model is converted to an open model, and its
 * cross-sections and materials are mapped through a self-hosted connection service. That model
 * becomes connection data with default setups, which is written into ProjectDir with the selection
 * saved as XML beside it. WriteProject returns the written path, or an empty string when the
 * existing-file check fails or a step inside its try throws.
 */
using SyneLin.OpenModel;
using SyneLin.TeklaLink.Service;
using PrideZa.Diagnostics;
using PrideZa.Tekla;
using PrideZa.TeklaBasic;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using PrideZa.Tekla.Plugin;
using TS = Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public class SaveToTeklaProjectStrategy : IProjectStorage
    {
        private string ProjectDir { get; }

        public SaveToTeklaProjectStrategy(string projectDir)
        {
            this.ProjectDir = projectDir;
        }
        private static IIdeaLogger ideaLogger = LoggingHelper.CreatePluginLogger("TeklaLink.SaveToTeklaProjectStrategy");
        public string WriteProject(Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection)
        {
            // This call sits outside the try, so its exception for an empty beam list reaches the
            // caller instead of the message box below.
            string teklaProjectFileName = this.GetConnectionFileName(teklaSelection);
            string ideaProjectFileName = Path.Combine(this.ProjectDir, teklaProjectFileName);
            // The overwrite question arises only for an existing file. When IsNewProjectOrExist
            // returns false, a new project folder is requested and nothing is written.
            if (File.Exists(ideaProjectFileName) &&
                    !WindowsStack.IsNewProjectOrExist(ideaProjectFileName))
            {
                WindowsStack.Instance.WindowHost.CreateNewProjectFolder(false);
                return string.Empty;
            }

            try
            {
                CountryCode countryCode = Utils.IxvolixToIdea.GetCountryCodeEN1993(teklaSelection.CountryId);

                TeklaToLORDEREL converter = new TeklaToLORDEREL();
                // Both id tables are fresh on each call, so no ids carry over from an earlier
                // export.
                converter.ConversionPointIdTable = new System.Collections.Hashtable();
                converter.ConversionSelectionIdTable = new System.Collections.Hashtable();

                converter.CountryCode = countryCode;

                SyneLin.OpenModel.OpenModel openModel = converter.Convert(countryCode);
                ConnectionDescriptor connectionDescriptor = new ConnectionDescriptorFactory().Create(teklaSelection.JointsAtSelectedUsersPoints, teklaSelection.Beams, teklaSelection.Plates);
                converter.AddConnection(openModel, teklaSelection, connectionDescriptor);

                IList<Tuple<string, string, string, string>> crossSectionMapping = null;
                IList<Tuple<string, string, string>> materialMapping = null;
                // The self-hosted flag is set before the service is constructed. The using block
                // disposes the service once both mappings are fetched.
                SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
                using (var connectionService = new SyneLin.ConnectionService.Service.ConnectionSrv())
                {
                    // The open model is serialized to XML separately for each of the two requests.
                    crossSectionMapping = connectionService.GetCrossSectionMapping(openModel.ToXmlDocument().OuterXml);
                    materialMapping = connectionService.GetMaterialMapping(openModel.ToXmlDocument().OuterXml);
                }

                // The mapped model replaces the converted one, so every later step sees mapped
                // sections and materials.
                openModel = new OpenModelMapper(openModel, crossSectionMapping, materialMapping, "").GetMappedModel();

                var openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
                // The connection data is built with a result holding only one empty
                // ResultOnMembers entry.
                ConModeler.Data.ConDataContract conDataContract = openModelLink.CreateConDataContract(openModel, new SyneLin.OpenModel.Result.OpenModelResult
                {
                    ResultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>
                    {
                        new SyneLin.OpenModel.Result.ResultOnMembers()
                    }
                }, 0, null, null, null, null);

                // Every connection's setup is reset to defaults before saving.
                foreach (var connection in conDataContract.Connections)
                {
                    connection.Value.ConnectionSetup.SetDefault(true);
                }

                ideaLogger.LogInformation("Project dir: '" + ideaProjectFileName + "'");
                // WriteProjectToFile returns true whenever the storage call does not throw.
                // Failures therefore surface only as exceptions handled by the catch below.
                bool conData = this.WriteProjectToFile(conDataContract, ideaProjectFileName, GetProjTempDir());
                // For a project file "12.15.ideaCon", the selection is written to
                // "12.15.ideaCon.xml".
                string selectionFileName = ideaProjectFileName + ".xml";

                IxvolixProject ixvolixProject = new IxvolixProject(teklaSelection);
                // Joint ids are built the same way as in GetConnectionFileName, so JointIds
                // matches the project file's base name. For example, joint numbers 15 and 12 give
                // "12.15".
                List<int> jointIds = teklaSelection.Beams.Select(b => b.JointNumberAsUserProperty()).ToList();
                jointIds.Sort();
                ixvolixProject.JointIds = string.Join(".", jointIds.Select(id => id.ToString()));

                TeklaProjectSelection teklaSSelection = new TeklaProjectSelection
                {
                    IxvolixProject = ixvolixProject,
                    JointIds = ixvolixProject.JointIds,
                    CountryId = ixvolixProject.CountryId,
                    ProjectTekla = ixvolixProject.ProjectTekla
                };

                // FileMode.Create overwrites an existing selection file.
                using (FileStream stream = new FileStream(selectionFileName, FileMode.Create, FileAccess.Write))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    new System.Xml.Serialization.XmlSerializer(typeof(TeklaProjectSelection)).Serialize(writer, teklaSSelection);
                }
            }
            catch (Exception ex)
            {
                // Errors end with the same empty-string result as the declined overwrite, so
                // callers test for empty to detect either case.
                var sentryId = ideaLogger.LogError("Calculate plugin", ex);
                System.Windows.MessageBox.Show(ExceptionHelper.GetMessage(ex, 10));
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                return string.Empty;
            }

            return ideaProjectFileName;
        }

        internal string GetConnectionFileName(SelectedItemsInTS teklaSelection)
        {
            if (teklaSelection.Beams.Count == 0)
            {
                throw new ApplicationException(@"The selected user points does not have any idea connection. Please create idea connection by PrideZa section.");
            }

            var jointIds = teklaSelection.Beams.Select(b => b.JointNumberAsUserProperty()).ToList();

            jointIds.Sort();

            // Ids are sorted, and duplicates are kept. Joint numbers 15, 12 and 15 give
            // "12.15.15.ideaCon".
            return string.Join(".", jointIds.Select(id => id.ToString())) + ".ideaCon";
        }

        public bool WriteProjectToFile(ConModeler.Data.ConDataContract ideaProjectData, string fileName, string from = "")
        {
            SyneLin.OpenModel.FileStorage.FileStorageOperations.CreateProjectFileFromConData(ideaProjectData, SerializedObjects.ConDataContractConverter.Create(), fileName, true, from, null);
            return true;
        }

        internal static string GetAppTempDir()
        {
            // The app folder is "PrideZa" under the user's local application data.
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");
        }
        internal static string GetProjTempDir()
        {
            // Each process gets its own subfolder named by its id. Process 4312 uses
            // "...\PrideZa\4312", so concurrent processes do not share temporary files.
            return System.IO.Path.Combine(GetAppTempDir(), Process.GetCurrentProcess().Id.ToString());
        }
    }
}
