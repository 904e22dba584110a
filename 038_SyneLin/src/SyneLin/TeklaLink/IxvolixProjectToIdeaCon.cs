/*
 * Turns an Ixvolix project and the Tekla model currently open into connection data (a
 * ConDataContract). Each of the three entry points runs the same pipeline. First it checks the
 * Tekla connection, then it maps the project's numeric country code, exports an OpenModel, applies
 * the connection filter from the selected items, asks a self-hosted ConnectionSrv for limit states
 * and load effects, and converts the completed model plus member results. GetProjectData and
 * ReExportConnection return the data and rethrow failures. Export, through OpenProjAndExport,
 * returns a bool and passes the data to WriteProjectToFile.
 */
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.Tekla;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink
{
    // converts opened idea project to IdeaCon project 
    public class IxvolixProjectToIdeaCon : ExportStrategy
    {
        /// <summary>
        /// Set once by the constructor; only OpenProjAndExport reads it, both as the project to
        /// load and as the base for the target path.
        /// </summary>
        private readonly string projectFileName;
        /// <summary>
        /// Static, so every instance and the static methods share one logger.
        /// </summary>
        private static IIdeaLogger ideaLogger = LogManager.GetLogger(SyneLin.TeklaLink.Strings.IxvolixProjectToIdeaCon, default(LoggerCreationOptions));

        public IxvolixProjectToIdeaCon(string projectFileName)
        {
            this.projectFileName = projectFileName;
        }

        public override bool Export()
        {
            // OpenDialog calls OpenProjAndExport with a Window and returns its bool, so Export
            // reports false for a non-matching file or any failure caught inside that method's
            // try.
            return IdeaWindowTools.OpenDialog<bool>(OpenProjAndExport);
        }

        /// <summary>
        /// Builds the connection data for the named project and returns it without writing
        /// anything; any failure after the connection check is logged, reported and rethrown.
        /// </summary>
        public static ConDataContract GetProjectData(string ixvolixFileName)
        {
            Model model = new Model();
            // This check sits outside the try, so a disconnected model throws TeklaPluginException
            // without being logged or reported.
            if (!model.GetConnectionStatus())
            {
                throw new TeklaPluginException(SyneLin.TeklaLink.Strings.TeklaStructuresModelIsNotInitialized);
            }
            IxvolixProject ixvolixProject = new IxvolixProject(ixvolixFileName);
            // Supplies NameContainer, Plates and Materials to the ConnectionDescriptor and acts as
            // the filter source below, so it must be built from the same project and model.
            SelectedItemsInTS selectedProperties = new SelectedItemsInTS(ixvolixProject, model);

            try
            {
                // Europe is the fallback: any code not listed below, for example 0 or 3, keeps it,
                // while 5 becomes Germany.
                var countryCode = CountryCode.Europe;
                switch (ixvolixProject.CountryCode)
                {
                    case 1:
                        countryCode = CountryCode.Belgium;
                        break;
                    case 2:
                        countryCode = CountryCode.Switzerland;
                        break;
                    case 4:
                        countryCode = CountryCode.France;
                        break;
                    case 5:
                        countryCode = CountryCode.Germany;
                        break;
                    case 6:
                        countryCode = CountryCode.Italy;
                        break;
                    case 7:
                        countryCode = CountryCode.Spain;
                        break;
                    case 8:
                        countryCode = CountryCode.UnitedKingdom;
                        break;
                }

                // A new converter is created per call, and its conversion tables are assigned
                // fresh empty dictionaries before ExportModel runs, so each export starts with
                // empty tables.
                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                // set conversion tables
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, Dictionary<int, int>>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, Dictionary<int, int>>();

                // The country code is both stored on the converter and passed to ExportModel, so
                // both see the same value.
                teklaToLORDEREL.CountryCode = countryCode;

                SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.ExportModel(countryCode);

                // get filter for limit state and load effects export
                ConnectionDescriptor conDesc = new ConnectionDescriptor(new TApiLinkImpliFactory(), selectedProperties.NameContainer, selectedProperties.Plates, selectedProperties.Materials);
                // Runs before openModel is serialized for the service, so whatever this sets on
                // openModel is part of what PrepareLimitStates and PrepareLoadEffects receive.
                teklaToLORDEREL.CompleteConnectionModelFilter(openModel, selectedProperties, conDesc);

                IList<System.Tuple<string, string, string, string>> resultGuidsPair = null;
                IList<System.Tuple<string, string, string>> resultMaterialIdPair = null;
                // This static flag is set before the service is constructed, and it stays set for
                // later users of ConnectionSrvSingleton.
                SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
                // The using block disposes the service as soon as both prepare calls return,
                // before SetLimitStates consumes their results.
                using (ConnectionSrv service = new ConnectionSrv())
                {
                    // openModel is serialized separately for each call, so both calls get the same
                    // filtered model text.
                    resultGuidsPair = service.PrepareLimitStates(openModel.AsString());
                    resultMaterialIdPair = service.PrepareLoadEffects(openModel.AsString());
                }
                // finally complete OpenModel with limits states and load effects
                openModel = teklaToLORDEREL.SetLimitStates(resultGuidsPair, resultMaterialIdPair, "");

                PrideZa.OpenModelLink.OpenModelLink oml = new PrideZa.OpenModelLink.OpenModelLink();

                SyneLin.OpenModel.OpenModel om = openModel;
                OpenModelResult or = new OpenModelResult();

                var res = new List<ResultOnMembers>();
                // Member results gathered by the converter are copied into a new list, which
                // becomes the result object's ResultsOnMembers.
                res.AddRangeNullCheck(teklaToLORDEREL.ResultsOnMembers);

                or.ResultsOnMembers = res;

                // The completed OpenModel and its member results are combined into the
                // ConDataContract returned to the caller.
                ConDataContract data = oml.ConvertOpenModelToConModel(om, or);            
                return data;
            }
            catch (Exception e)
            {
                ideaLogger.Error("IxvolixProjectToIdeaCon.cs", e);
                // Tekla properties are attached to the exception before it is sent, so the report
                // carries them.
                e.AddTeklaProperties(10);
                ExceptionReporting.SendException(e);
                // A bare throw rethrows the original exception with its stack trace intact, so
                // callers see the real failure after it has been logged and reported.
                throw;
            }

        }

        /// <summary>
        /// Rebuilds connection data for an existing connection, using conn.LinkedApplication as the
        /// project file; the pipeline and the error handling match GetProjectData.
        /// </summary>
        public static ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
        {
            Model model = new Model();
            if (!model.GetConnectionStatus())
            {
                throw new TeklaPluginException(SyneLin.TeklaLink.Strings.TeklaStructuresModelIsNotInitialized);
            }
            IxvolixProject ixvolixProject = new IxvolixProject(conn.LinkedApplication);
            SelectedItemsInTS selectedProperties = new SelectedItemsInTS(ixvolixProject, model);

            // When reInputParts is true, the parts currently selected in Tekla are added before
            // conversion, so they become part of the descriptor and the filter.
            if (reInputParts)
            {
                // A new ModelObjectSelector reads the live Tekla selection at the moment of the
                // call, not a selection stored with the connection.
                List<Part> inParts = ModelObjectHelper.GetSelectedParts(new ModelObjectSelector());
                selectedProperties.AddParts(inParts);
            }

            // The connection check and the selection read happen before this try, so failures
            // there propagate without logging or reporting.
            try
            {
                var countryCode = CountryCode.Europe;
                switch (ixvolixProject.CountryCode)
                {
                    case 1:
                        countryCode = CountryCode.Belgium;
                        break;
                    case 2:
                        countryCode = CountryCode.Switzerland;
                        break;
                    case 4:
                        countryCode = CountryCode.France;
                        break;
                    case 5:
                        countryCode = CountryCode.Germany;
                        break;
                    case 6:
                        countryCode = CountryCode.Italy;
                        break;
                    case 7:
                        countryCode = CountryCode.Spain;
                        break;
                    case 8:
                        countryCode = CountryCode.UnitedKingdom;
                        break;
                }

                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                // set conversion tables
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, Dictionary<int, int>>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, Dictionary<int, int>>();

                teklaToLORDEREL.CountryCode = countryCode;

                SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.ExportModel(countryCode);                

                // get filter for limit state and load effects export
                ConnectionDescriptor conDesc = new ConnectionDescriptor(new TApiLinkImpliFactory(), selectedProperties.NameContainer, selectedProperties.Plates, selectedProperties.Materials);
                teklaToLORDEREL.CompleteConnectionModelFilter(openModel, selectedProperties, conDesc);

                IList<System.Tuple<string, string, string, string>> resultGuidsPair = null;
                IList<System.Tuple<string, string, string>> resultMaterialIdPair = null;
                SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
                using (ConnectionSrv service = new ConnectionSrv())
                {
                    resultGuidsPair = service.PrepareLimitStates(openModel.AsString());
                    resultMaterialIdPair = service.PrepareLoadEffects(openModel.AsString());
                }
				// finally complete OpenModel with limits states and load effects
				openModel = teklaToLORDEREL.SetLimitStates(resultGuidsPair, resultMaterialIdPair, "");

                PrideZa.OpenModelLink.OpenModelLink oml = new PrideZa.OpenModelLink.OpenModelLink();

                SyneLin.OpenModel.OpenModel om = openModel;
                OpenModelResult or = new OpenModelResult();

                var res = new List<ResultOnMembers>();
                res.AddRangeNullCheck(teklaToLORDEREL.ResultsOnMembers);

                or.ResultsOnMembers = res;

                ConDataContract data = oml.ConvertOpenModelToConModel(om, or);            
                return data;
            }
            catch (Exception e)
            {
                ideaLogger.Error("IxvolixProjectToIdeaCon.cs", e);
                e.AddTeklaProperties(10);
                ExceptionReporting.SendException(e);
                throw;
            }

           
        }

        /// <summary>
        /// Loads the project, guards against overwriting the open model, runs the conversion
        /// pipeline, and hands the result to WriteProjectToFile.
        /// </summary>
        private bool OpenProjAndExport(Window window)
        {
            // A file that IsIdeaIxvolixFile rejects ends the export quietly with false, before the
            // Tekla model is checked.
            if (!IxvolixProject.IsIdeaIxvolixFile(projectFileName))
            {
                return false;
            }
            IxvolixProject ixvolixProject = new IxvolixProject(projectFileName);

            Model model = new Model();
            if (!model.GetConnectionStatus())
            {
                throw new TeklaPluginException(SyneLin.TeklaLink.Strings.TeklaStructuresModelIsNotInitialized);
            }

            
            // The target path is the project's directory combined with the string from
            // ConTypeFileExtension(); for a project in C:\p the result is C:\p joined with that
            // string.
            string ideaProjFileName = Path.GetDirectoryName(projectFileName);
            ideaProjFileName = Path.Combine(ideaProjFileName, ixvolixProject.ConTypeFileExtension());
            ModelInfo modelInfo = model.GetInfo();
            // string.Equals is an ordinal, case-sensitive comparison, so paths that differ only in
            // case are not treated as the open model.
            if (string.Equals(ideaProjFileName, modelInfo.ModelName))
            {

                // ask if user really want to overwrite and save project file
                if (!WindowsHelpers.YesNoMessageBox(ThreadContext.GetMainWindow(), ideaProjFileName, false))
                {
                    // This throw is outside the try, so declining skips the catch and the finally
                    // and propagates through Export instead of returning false.
                    throw new TeklaPluginException(string.Format(SyneLin.TeklaLink.Strings.SaveConProjFileFailedExistingFile, ideaProjFileName));
                }
            }
            // Built only after the overwrite check passes, so a declined prompt leaves the model
            // untouched.
            SelectedItemsInTS selectedProperties = new SelectedItemsInTS(ixvolixProject, model);
            try
            {
                var countryCode = CountryCode.Europe;
                switch (ixvolixProject.CountryCode)
                {
                    case 1:
                        countryCode = CountryCode.Belgium;
                        break;
                    case 2:
                        countryCode = CountryCode.Switzerland;
                        break;
                    case 4:
                        countryCode = CountryCode.France;
                        break;
                    case 5:
                        countryCode = CountryCode.Germany;
                        break;
                    case 6:
                        countryCode = CountryCode.Italy;
                        break;
                    case 7:
                        countryCode = CountryCode.Spain;
                        break;
                    case 8:
                        countryCode = CountryCode.UnitedKingdom;
                        break;
                }

                TeklaToLORDEREL teklaToLORDEREL = new TeklaToLORDEREL();
                // set conversion tables
                teklaToLORDEREL.ConversionPointIdTable = new Dictionary<string, Dictionary<int, int>>();
                teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<string, Dictionary<int, int>>();

                teklaToLORDEREL.CountryCode = countryCode;

                SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.ExportModel(countryCode);

                // get filter for limit state and load effects export
                ConnectionDescriptor conDesc = new ConnectionDescriptor(new TApiLinkImpliFactory(), selectedProperties.NameContainer, selectedProperties.Plates, selectedProperties.Materials);
                teklaToLORDEREL.CompleteConnectionModelFilter(openModel, selectedProperties, conDesc);

                IList<System.Tuple<string, string, string, string>> resultGuidsPair = null;
                IList<System.Tuple<string, string, string>> resultMaterialIdPair = null;
                SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
                using (ConnectionSrv service = new ConnectionSrv())
                {
                    resultGuidsPair = service.PrepareLimitStates(openModel.AsString());
                    resultMaterialIdPair = service.PrepareLoadEffects(openModel.AsString());
                }
                // finally complete OpenModel with limits states and load effects
                openModel = teklaToLORDEREL.SetLimitStates(resultGuidsPair, resultMaterialIdPair, "");

                PrideZa.OpenModelLink.OpenModelLink oml = new PrideZa.OpenModelLink.OpenModelLink();
                SyneLin.OpenModel.OpenModel om = openModel;
                OpenModelResult or = new OpenModelResult();

                var res = new List<ResultOnMembers>();
                res.AddRangeNullCheck(teklaToLORDEREL.ResultsOnMembers);

                or.ResultsOnMembers = res;

                ConDataContract data = oml.ConvertOpenModelToConModel(om, or);

                // The file name comes from GetOrGenerateIdeaConProjectName applied to
                // projectFileName, and the from tag is the enum member's name as a string.
                return WriteProjectToFile(data, SyneLinPlugin.GetOrGenerateIdeaConProjectName(projectFileName), CnfActionTypes.ReExportToIdeaCon.ToString());

            }
            catch (Exception e)
            {
                ideaLogger.Error("IxvolixProjectToIdeaCon.cs", e);
                e.AddTeklaProperties(10);
                ExceptionReporting.SendException(e);
                // Unlike the static methods, errors here are logged and reported, then turned into
                // false, so Export never sees these exceptions.
                return false;
            }
            finally
            {
                // Runs after success or any caught failure inside the try, bringing the main
                // window back to the front.
                ThreadContext.GetMainWindow().Activate();
            }
        }

        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            // Records the transfer through LogMetrics.Record with the data, the name and the from
            // tag, and then returns true, which becomes OpenProjAndExport's result.
            LogMetrics.Record(ideaProjectData, TrackedUserAction.TransferModel, fileName, true, from);
			return true;
        }

        internal static string GetAppTempDir()
        {
            // Joins the local application data folder with Strings.IdeaRSCBFEM; only a path string
            // is built here.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.IdeaRSCBFEM);
        }

        internal static string GetProjTempDir()
        {
            // Each call gives a different subfolder path from a new Guid, so two calls never
            // return the same path; Path.Combine does not create the folder.
            return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
        }
    }
}
