/*
 * Writes the current Tekla selection as a connection project file in a given folder. It returns
 * the path written, or an empty string on a handled failure. WriteProject names the file from the
 * sorted beam ids and converts the selection to an OpenModel with the primary member set. It fills
 * that model with connection data from a self-hosted ConnectionSrv and saves it through
 * ConnectionData.CreateIdeaConFromConnData. It then writes an XML-serialized TeklaProjectSelection
 * describing the selection beside that file.
 */
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Tekla;
using PrideZa.TeklaLink;
using PrideZa.TeklaLink.GUI.Helpers;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using ConnectionSrv = SyneLin.ConnectionService.Service.ConnectionSrv;
using Singletons;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public class SaveToTeklaProjectStrategy : IProjectStorage
    {
        /// <summary>
        /// This is the folder in which the project file and its selection file are created.
        /// </summary>
        private readonly string projectDir;

        private static IIdeaLogger _logger = LogManager.GetLogger(typeof(SaveToTeklaProjectStrategy), default(LoggerCreationOptions));

        private string ProjectDir => this.projectDir;

        public SaveToTeklaProjectStrategy(string projectDir)
        {
            this.projectDir = projectDir;
        }

        /// <summary>
        /// Returns the full path of the written project file, or an empty string when the file is
        /// in use or a later step fails.
        /// </summary>
        public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
        {
            // This call is outside the try, so a selection without beams throws out of
            // WriteProject instead of returning an empty string.
            string text = BuildBeamIdList(teklaSelection);
            string text2 = Path.Combine(ProjectDir, text);
            // An existing file that cannot be written triggers the file-in-use message, and the
            // method stops before any conversion.
            if (File.Exists(text2))
            {
                if (!FileHelper.IsFileWritable(text2))
                {
                    MessageBoxProvider.Create().FileInUseMessage.Show(false);
                    return string.Empty;
                }
            }
            try
            {
                // Same country mapping as IxvolixProjectToLORDEREL; codes 3 and unlisted values map to 1.
                CountryCode countryCode = teklaSelection.CountryCode switch
                {
                    1 => (CountryCode)8,
                    2 => (CountryCode)9,
                    4 => (CountryCode)10,
                    5 => (CountryCode)11,
                    6 => (CountryCode)12,
                    7 => (CountryCode)13,
                    8 => (CountryCode)5,
                    _ => (CountryCode)1,
                };
                // Every call starts with empty point and selection id tables.
                TeklaToLORDEREL tekla = new TeklaToLORDEREL
                {
                    ConversionPointIdTable = new Dictionary<int, int>(),
                    ConversionSelectionIdTable = new Dictionary<int, int>(),
                    CountryCode = countryCode
                };


                SyneLin.OpenModel.OpenModel openModel = tekla.ConvertToOpenModel(countryCode);
                ConnectionDescriptor connectionDescriptor = new ConnectionDescriptorBuilder().Build(teklaSelection.PlateList, teklaSelection.BeamList, teklaSelection.BoltList);
                // The connection descriptor built from the selected plates, beams and bolts tells
                // SetPrimaryAtModel how to mark the primary member in the model.
                tekla.SetPrimaryAtModel(openModel, teklaSelection, connectionDescriptor);
                IList<Tuple<string, string, string, string>> resultForMembers = null;
                IList<Tuple<string, string, string>> resultForRods = null;

                // The flag is static, so it stays set after this call and must be set before
                // ConnectionSrv is constructed.
                ConnectionSrvSingleton.IsSelfHosted = true;
                // Both result lists are built before the service is disposed at the end of the
                // using block.
                using (var connSrv = new ConnectionSrv())
                {
                    resultForMembers = connSrv.CreateResultOnBeams(openModel.OriginSettings.CountryCode);
                    resultForRods = connSrv.CreateResultOnRods(openModel.OriginSettings.CountryCode);
                }
                // The merged model replaces the converted one, so later steps see the connection
                // data.
                openModel = OpenModelHelper.GetConnectionData(openModel, resultForMembers, resultForRods, "").OpenModel;

                OpenModelLink openModelLink = new OpenModelLink();
                // The result holds one empty ResultOnMembers entry.
                OpenModelResult openModelResult = new OpenModelResult
                {
                    ResultOnMembers = new List<ResultOnMembers> { new ResultOnMembers() }
                };
                ConDataContract conData = openModelLink.CreateConnectionData(openModel, openModelResult, 0, null, null, null, null);
                // Every connection in the data gets EnableSubmitApprove set to true before saving.
                foreach (KeyValuePair<int, ConnData> c in conData.Connections)
                {
                    c.Value.CheckboxPref.EnableSubmitApprove = true;
                }

                _logger.LogInformation("Exporting " + text2 + " ...", null);

                // The model GUID is passed as the "from" argument.
                WriteProjectToFile(conData, text2, TeklaToIdeaCon.GetModelGuid());

                // The selection description sits next to the project file, named with the project
                // file name plus the Ixvolix extension.
                string filePath = text2 + FnIxvolix.IxvolixDataExtension;
                IxvolixProject ixvolixProject = TeklaConverterService.ConvertTeklaSelectionToIxvolixProject(teklaSelection);
                // The same sorted beam ids as in the file name are stored in BeamNo, but without
                // the IdeaCon suffix.
                List<int> list = teklaSelection.BeamList.Select((Beam b) => b.Identifier.ID).ToList();
                list.Sort();
                ixvolixProject.BeamNo = string.Join(FnIxvolix.IxvolixDataSeparator, list.Select((int beamNo) => beamNo.ToString(CultureInfo.InvariantCulture)));
                TeklaProjectSelection teklaProjectSelection = new TeklaProjectSelection();
                teklaProjectSelection.IxvolixProject = ixvolixProject;
                teklaProjectSelection.BeamIds = ixvolixProject.BeamIds;
                teklaProjectSelection.CountryCode = ixvolixProject.CountryCode;
                teklaProjectSelection.ModelFilePath = ixvolixProject.ModelFilePath;
                TeklaProjectSelection toSerialize = teklaProjectSelection;
                // FileMode.Create truncates any existing selection file. If this step fails, the
                // project file written above remains.
                using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter stream2 = new StreamWriter(stream, System.Text.Encoding.UTF8))
                    {
                        new XmlSerializer(typeof(TeklaProjectSelection)).Serialize(stream2, toSerialize);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogError("WriteProject error", ex, null);
                Functions.CreateNewSentryIssue(ExceptionToString.FormatExceptionMessages(ex, 10));
                IdeaMicroMsgBox.Show(ex.Message);
                return string.Empty;
            }
            return text2;
        }

        /// <summary>
        /// Sorts the beam ids and joins them with the Ixvolix separator before appending IdeaCon;
        /// for example, beams 12, 3 and 7 give "3", "7" and "12" in that order.
        /// </summary>
        internal string BuildBeamIdList(SelectedItemsInTS selectedItems)
        {
            // An empty beam list throws instead of producing a name made of the suffix alone.
            if (selectedItems.BeamList.Count == 0)
            {
                throw new InvalidOperationException("There are no steel beams found in the model.");
            }

            List<int> beamsIds = selectedItems.BeamList.Select(b => b.Identifier.ID).ToList();
            beamsIds.Sort();

            return string.Join(FnIxvolix.IxvolixDataSeparator, beamsIds.Select(x => x.ToString(CultureInfo.InvariantCulture))) + FnIxvolix.IdeaCon;
        }

        /// <summary>
        /// The result is always true. Each call writes through a freshly generated output folder.
        /// </summary>
        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            ConnectionData.CreateIdeaConFromConnData(ideaProjectData, GetOutputFilePath(), fileName, true, from, null);
            return true;
        }

        internal static string GetAppDataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeklaLink");
        }

        internal static string GetOutputFilePath()
        {
            // Each call yields a new GUID-named folder under LocalApplicationData\TeklaLink, so
            // two calls never share an output path.
            return Path.Combine(GetAppDataFolder(), Guid.NewGuid().ToString());
        }
    }
}
