/*
 * Converts an Ixvolix project file and the open Tekla Structures model into a connection data
 * contract. GetProjectData and ReExportConnection return the contract to the caller. Export passes
 * ExecuteIxvolixStatiCaConvertion to IdeaWindowTools.OpenDialog, and that method writes the
 * contract to disk. Every path checks that the Tekla model is connected, opens the project, builds
 * the Tekla selection, maps the project standard to a CountryCode, and builds an OpenModel with
 * TeklaToLORDEREL. It then asks a self-hosted ConnectionSrv for factored loads, adjusts the model,
 * and exports it through OpenModelLink with an empty result set. Failures are logged and reported,
 * then either rethrown or turned into false.
 */
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using SyneLin.TeklaLink.Descriptors;
using SyneLin.TeklaLink.Model;
using SyneLin.TeklaLink.Properties;
using PrideZa.BuildingConnector.Api;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Tekla.Utilities;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using PrideZa.Translation;
using PrideZa.Windows.LoadingStatusWindow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Window = System.Windows.Window;
using System.IO;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.UI;
using SyneLin.TeklaLink.Ixvolix;
using MathNet.Spatial.Euclidean;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using Point = Tekla.Structures.Geometry3d.Point;
using PrideZa.BimApi;
using TS = Tekla.Structures;
using PrideZa.Connection;
using Environment = System.Environment;
using PrideZa.Tekla;
using PrideZa.Tekla.Model;
using TeklaSelectionHelper = PrideZa.Tekla.Model.TeklaSelectionHelper;
using ConModeler.Data;

namespace SyneLin.TeklaLink
{
    using OpenModel = SyneLin.OpenModel.OpenModel;

    public class IxvolixProjectToIdeaCon : ExportStrategy
    {
        /// <summary>
        /// Path of the Ixvolix project used by Export. The output goes beside it with ".ideaCon"
        /// appended, so "frame.xyz" is written as "frame.xyz.ideaCon".
        /// </summary>
        readonly string projectFileName;
        /// <summary>
        /// Created once when the type initializes and shared by all instances and the static
        /// methods.
        /// </summary>
        static readonly IIdeaLogger logger = LogFactory.Logger(LogFactory.LoggerFileNamePrefix, default(LoggerCreationOptions));

        public IxvolixProjectToIdeaCon(string projectFileName)
        {
            this.projectFileName = projectFileName;
        }

        public override bool Export()
        {
            // Returns whatever bool the dialog helper reports after running the conversion
            // callback with its window.
            return IdeaWindowTools.OpenDialog(window => ExecuteIxvolixStatiCaConvertion(window));
        }

        /// <summary>
        /// Get connection project data.
        /// </summary>
        /// <param name="ixvolixFileName">Ixvolix project file name.</param>
        /// <returns>Connection data.</returns>
        public static ConDataContract GetProjectData(string ixvolixFileName)
        {
            // Tekla must be connected before the project is opened, so a disconnected model throws
            // before any project file is read.
            var model = TeklaStructures.Model;
            if (!model.GetConnectionStatus())
                throw new Exception(Messages.ExportToLorderelTeklaModel_IsNotCreated);

            IxvolixProject ixvolixProject = IxvolixProject.Open(ixvolixFileName);
            // This runs before the try block, so exceptions from opening the project or building
            // the selection skip the logging and reporting in the catch.
            PrideZa.Tekla.SelectedItemsInTS selectedItemsInTS = TeklaToIdeaCon.CreateSelection(
                        ixvolixProject, model);
            try
            {
                CountryCode countryCode;
                // Only standards 1, 2 and 4 through 8 map to specific codes. Any other value, such
                // as 0 or 3, falls through to Eur.
                switch (ixvolixProject.Standard)
                {
                    case 1:
                        countryCode = CountryCode.US;
                        break;
                    case 2:
                        countryCode = CountryCode.UK;
                        break;
                    case 4:
                        countryCode = CountryCode.DE;
                        break;
                    case 5:
                        countryCode = CountryCode.Rus;
                        break;
                    case 6:
                        countryCode = CountryCode.AU;
                        break;
                    case 7:
                        countryCode = CountryCode.NZ;
                        break;
                    case 8:
                        countryCode = CountryCode.BR;
                        break;
                    default:
                        countryCode = CountryCode.Eur;
                        break;
                }

                // New conversion tables are created on each call, so no point or selection ids
                // carry over between exports.
                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.CountryCode = countryCode;
                OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);

                IxvolixTeklaToIdeaConUI ixvolixT = new IxvolixTeklaToIdeaConUI();
                // Fills openModel from the selected Tekla items and a connection descriptor built
                // from the same parts, bolt groups and welds.
                teklaToLORDEREL.BasicTeklaModel(openModel, selectedItemsInTS, ixvolixT.GetConnectionDescriptor(selectedItemsInTS.Parts, selectedItemsInTS.BoltGroups, selectedItemsInTS.Welds));

                IList<Tuple<string, string, string, string>> additionalMembers = null;
                IList<Tuple<string, string, string>> additionalBeams = null;

                // This is a static flag, set before the service is constructed, and it stays set
                // for the rest of the process.
                ConnectionSrvSingleton.IsSelfHosted = true;
                // The service is disposed once both load queries return. It is only used to
                // compute the extra members and beams passed to the adjustment below.
                using (var con = new ConnectionSrv())
                {
                    additionalMembers = con.GetFactoredLoads(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                    additionalBeams = con.GetFactoredLoadsOnBeams(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                }
                // The adjusted model replaces openModel, so the export uses it rather than the
                // model from BasicTeklaModel.
                openModel = openModel.FixMySteelSoftTubeOverlapProblems(additionalMembers, additionalBeams, "");

                PrideZa.OpenModelLink.OpenModelLink link = new PrideZa.OpenModelLink.OpenModelLink();
                OpenModel om = openModel;
                OpenModelResult openModelResult = new OpenModelResult();
                OpenModelResult result = openModelResult;
                // The list stays empty, so the export gets a result object with no results on
                // members.
                List<ResultOnMembers> list = new List<ResultOnMembers>();
                list.AddRange(new List<ResultOnMembers> { });

                result.AddResultOnMembers(list);
                // The zero and null arguments are passed unchanged to ExportFromOpenModel.
                return link.ExportFromOpenModel(om, openModelResult, 0, null, null, null, null);
            }
            catch (Exception e)
            {
                // Logs the error, sends a crash message and shows the error report window, then
                // rethrows the original exception to the caller.
                var id = logger.Error("Exception from the external environment occured while exporting the project.", e);
                SentryManager.SendCrashMsg(e, 10);
                bool handled = AppErrorHandler.ErrorReportWindow.ProcessSentryError(e.ToString());
                throw;
            }

        }

        /// <summary>
        /// Get project from active connection.
        /// </summary>
        /// <param name="conn">Connection vm.</param>
        /// <param name="reInputParts">Get input parts from the BIM ETK.</param>
        /// <returns>Connection data.</returns>
        public static ConDataContract ReExportConnection(PrideZa.ConProjectManager.IConnectionVM conn, bool reInputParts)
        {
            // Follows the same conversion steps as GetProjectData, with an optional refresh of the
            // input parts.
            var model = TeklaStructures.Model;
            if (!model.GetConnectionStatus())
                throw new Exception(Messages.ExportToLorderelTeklaModel_IsNotCreated);

            // The project is opened by the string form of the connection's ConnectionClass value.
            IxvolixProject ixvolixProject = IxvolixProject.Open(conn.ConnectionClass.ToString());
            PrideZa.Tekla.SelectedItemsInTS selectedItemsInTS = TeklaToIdeaCon.CreateSelection(
                        ixvolixProject, model);

            // When reInputParts is true, the parts found in the current Tekla selection replace
            // those in selectedItemsInTS. This happens outside the try block, so its errors are
            // not logged by the catch below.
            if (reInputParts)
            {
                var selection = TeklaStructures.Model.Selection.GetSelectedObjects();
                var parts = TeklaToIdeaCon.GetInputElements(selection);

                selectedItemsInTS.UpdateParts(parts);
            }

            try
            {
                CountryCode countryCode;
                // Same mapping as in GetProjectData: unmatched standards become Eur.
                switch (ixvolixProject.Standard)
                {
                    case 1:
                        countryCode = CountryCode.US;
                        break;
                    case 2:
                        countryCode = CountryCode.UK;
                        break;
                    case 4:
                        countryCode = CountryCode.DE;
                        break;
                    case 5:
                        countryCode = CountryCode.Rus;
                        break;
                    case 6:
                        countryCode = CountryCode.AU;
                        break;
                    case 7:
                        countryCode = CountryCode.NZ;
                        break;
                    case 8:
                        countryCode = CountryCode.BR;
                        break;
                    default:
                        countryCode = CountryCode.Eur;
                        break;
                }

                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.CountryCode = countryCode;
                OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);

                IxvolixTeklaToIdeaConUI ixvolixT = new IxvolixTeklaToIdeaConUI();
                teklaToLORDEREL.BasicTeklaModel(openModel, selectedItemsInTS, ixvolixT.GetConnectionDescriptor(selectedItemsInTS.Parts, selectedItemsInTS.BoltGroups, selectedItemsInTS.Welds));

                IList<Tuple<string, string, string, string>> additionalMembers = null;
                IList<Tuple<string, string, string>> additionalBeams = null;

                // Sets the same process-wide flag as the other paths before a new service is
                // created.
                ConnectionSrvSingleton.IsSelfHosted = true;
                using (var con = new ConnectionSrv())
                {
                    additionalMembers = con.GetFactoredLoads(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                    additionalBeams = con.GetFactoredLoadsOnBeams(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                }
                // The model is replaced by its adjusted copy before export, as in GetProjectData.
                openModel = openModel.FixMySteelSoftTubeOverlapProblems(additionalMembers, additionalBeams, "");

                PrideZa.OpenModelLink.OpenModelLink link = new PrideZa.OpenModelLink.OpenModelLink();
                OpenModel om = openModel;
                OpenModelResult openModelResult = new OpenModelResult();
                OpenModelResult result = openModelResult;
                List<ResultOnMembers> list = new List<ResultOnMembers>();
                list.AddRange(new List<ResultOnMembers> { });

                result.AddResultOnMembers(list);
                // Returns the contract without writing a file. Writing is done only by
                // ExecuteIxvolixStatiCaConvertion.
                return link.ExportFromOpenModel(om, openModelResult, 0, null, null, null, null);
            }
            catch (Exception e)
            {
                // Reports the failure in the same way as GetProjectData and rethrows it.
                var id = logger.Error("Exception from the external environment occured while exporting the project.", e);
                SentryManager.SendCrashMsg(e, 10);
                bool handled = AppErrorHandler.ErrorReportWindow.ProcessSentryError(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns false when the project file is missing or a step inside the try fails, and true
        /// after the contract is written.
        /// </summary>
        bool ExecuteIxvolixStatiCaConvertion(Window fromWindow)
        {
            // A missing project file ends the conversion quietly, before Tekla or the project is
            // touched.
            if (!System.IO.File.Exists(projectFileName))
                return false;

            var ixvolixProject = IxvolixProject.Open(projectFileName);
            var model = TeklaStructures.Model;
            if (!model.GetConnectionStatus())
                throw new Exception(Messages.ExportToLorderelTeklaModel_IsNotCreated);

            // Builds a path from the project file's directory and the file name stored in the
            // project, then compares it with the Tekla model name.
            string message = Path.GetDirectoryName(projectFileName);
            message = Path.Combine(message, ixvolixProject.FileName);
            TS.Model.ModelInfo modelInfo = model.GetInfo();
            if (message == modelInfo.ModelName)
            {
                // When the paths match, the message box is shown. A false answer throws, and
                // because this is outside the try the exception leaves the method instead of
                // returning false.
                if (!IdeaMessageBox.Instance.Show(message, false))
                    throw new Exception(string.Format(SR.PocketConnectionMessage, message));
            }

            // Built before the try block, so failures here propagate rather than being reported in
            // the catch.
            SelectedItemsInTS selectedItemsInTS = TeklaToIdeaCon.CreateSelection(ixvolixProject, model);
            try
            {
                CountryCode countryCode;
                // Same standard-to-country mapping as the static methods.
                switch (ixvolixProject.Standard)
                {
                    case 1:
                        countryCode = CountryCode.US;
                        break;
                    case 2:
                        countryCode = CountryCode.UK;
                        break;
                    case 4:
                        countryCode = CountryCode.DE;
                        break;
                    case 5:
                        countryCode = CountryCode.Rus;
                        break;
                    case 6:
                        countryCode = CountryCode.AU;
                        break;
                    case 7:
                        countryCode = CountryCode.NZ;
                        break;
                    case 8:
                        countryCode = CountryCode.BR;
                        break;
                    default:
                        countryCode = CountryCode.Eur;
                        break;
                }

                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, System.Windows.Media.Media3D.Point3D>();
                teklaToLORDEREL.CountryCode = countryCode;
                OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);

                IxvolixTeklaToIdeaConUI ixvolixT = new IxvolixTeklaToIdeaConUI();
                teklaToLORDEREL.BasicTeklaModel(openModel, selectedItemsInTS, ixvolixT.GetConnectionDescriptor(selectedItemsInTS.Parts, selectedItemsInTS.BoltGroups, selectedItemsInTS.Welds));

                IList<Tuple<string, string, string, string>> additionalMembers = null;
                IList<Tuple<string, string, string>> additionalBeams = null;

                // Process-wide flag, set before the service is created on this path too.
                ConnectionSrvSingleton.IsSelfHosted = true;
                using (var con = new ConnectionSrv())
                {
                    additionalMembers = con.GetFactoredLoads(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                    additionalBeams = con.GetFactoredLoadsOnBeams(openModel.GetAllLoadEffectsFromCombinationAndNonCombination());
                }
                // The adjusted model is what gets exported and written to the file.
                openModel = openModel.FixMySteelSoftTubeOverlapProblems(additionalMembers, additionalBeams, "");

                PrideZa.OpenModelLink.OpenModelLink link = new PrideZa.OpenModelLink.OpenModelLink();
                OpenModel om = openModel;
                OpenModelResult openModelResult = new OpenModelResult();
                OpenModelResult result = openModelResult;
                List<ResultOnMembers> list = new List<ResultOnMembers>();
                list.AddRange(new List<ResultOnMembers> { });

                result.AddResultOnMembers(list);
                // Builds the contract in the same way as the static methods, but here it is saved
                // instead of returned.
                ConDataContract conDataContract = link.ExportFromOpenModel(om, openModelResult, 0, null, null, null, null);

                // Writes the contract to the project path with ".ideaCon" appended, tagged with
                // the model GUID from TeklaToIdeaCon.
                WriteProjectToFile(conDataContract, projectFileName + ".ideaCon", TeklaToIdeaCon.GetModelGuid());
            }
            catch (Exception ex)
            {
                // Unlike the static methods, this path reports the failure and returns false
                // instead of rethrowing.
                var id = logger.Error("Exception from the external environment occured while exporting the project.", ex);
                SentryManager.SendCrashMsg(ex, 10);
                bool handled = AppErrorHandler.ErrorReportWindow.ProcessSentryError(ex.ToString());
                return false;
            }
            finally
            {
                // Closes the message box after success and after a caught failure.
                IdeaMessageBox.Instance.Close();
            }

            return true;
        }

        /// <summary>
        /// Always returns true. Any exception from ProjectWriter reaches the caller instead of
        /// producing false.
        /// </summary>
        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            // Passes the versioned data folder, the target file name, true and the optional from
            // tag to ProjectWriter.
            ProjectWriter.WriteToFile(ideaProjectData, GetVersionedDataFolder(), fileName, true, from);
            return true;
        }

        internal static string GetLocalAppDataFolder()
        {
            // Joins the user's local application data folder with "TeklaLink".
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeklaLink");
        }

        internal static string GetVersionedDataFolder()
        {
            // Adds the running Tekla major version as a subfolder, so major version 21 gives the
            // TeklaLink\21 folder under local application data.
            return Path.Combine(GetLocalAppDataFolder(), TeklaStructures.Environment.MajorVersion.ToString());
        }
    }
}
