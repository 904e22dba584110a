/*
 * Builds connection-design data (ConDataContract) from an Ixvolix connection project file and the
 * live Tekla Structures model. Each of the three entry points runs the same steps. It checks the
 * Tekla connection, loads the project and its selected items, and maps the project's country
 * number to a CountryCode. It then gathers the structure into an OpenModel, fills in the parsed
 * connection, applies material overrides from a self-hosted ConnectionSrv and converts the result
 * with an empty result set. GetProjectData and ReExportConnection return the data, while Export
 * runs OpenProjAndExport inside a dialog, which also lines up the model directory and writes the
 * data to a file beside the project.
 */
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsBasicTypes;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.Tekla;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using Sentry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Export strategy that turns one stored Ixvolix connection into connection-design data, using
	/// the open Tekla Structures model for geometry and the Ixvolix project file for the design code
	/// and selected parts.
	/// </summary>
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		/// <summary>
		/// Path of the Ixvolix project file. OpenProjAndExport checks that it exists, uses its
		/// directory to locate the model folder and changes its extension to name the output file.
		/// </summary>
		private readonly string projectFileName;

		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		/// <summary>
		/// Shared by all three pipelines; errors caught inside their try blocks are logged under
		/// the TeklaOpenFailed name.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = LogProvider.Instance.GetLogger("IxvolixProjectToIdeaCon", LoggerCreationOptions.AlwaysCreate);

		public override bool Export()
		{
			// The dialog runs OpenProjAndExport, which returns false for a missing file or a
			// caught failure and true once the file is written.
			return IdeaWindowTools.OpenDialog(OpenProjAndExport);
		}

		/// <summary>
		/// Gets the readable project data from one Ixvolix connection stored in a file
		/// </summary>
		public static ConDataContract GetProjectData(string ixvolixFileName)
		{
			// The connection is checked before the project file is loaded, so a closed Tekla
			// session fails with IxvolixFileException before any file work.
			Model tsModel = TeklaStructuresInterface.GetModel();
			if (!TeklaStructuresInterface.AreWeConnected(tsModel))
			{
				throw new IxvolixFileException("Could not establish connection to the Tekla Structures, please open the interop application.");
			}

			// Loading happens outside the try block, so a load failure propagates to the caller
			// without being logged or shown.
			IxvolixProject connection = IxvolixProjectManager.LoadProject(ixvolixFileName);
			SelectedItemsInTS selectedItems = TeklaStructuresInterface.GetIxvolixItems(connection, tsModel);

			try
			{
				CountryCode cc;
				// Only 1, 2 and 4 to 8 have their own code; 3 and any other value fall to Default,
				// so Country 3 gives CountryCode.Default while Country 4 gives DinAnNa.
				switch (connection.Country)
				{
					// AISC
					case 1:
						cc = CountryCode.AISC;
						break;

					// SIA
					case 2:
						cc = CountryCode.SIA;
						break;

					// DIN EN AnNa
					case 4:
						cc = CountryCode.DinAnNa;
						break;

					// AS ISO AnNa
					case 5:
						cc = CountryCode.AsAnNaIso;
						break;

					// SP
					case 6:
						cc = CountryCode.SP;
						break;

					// GB AnNa
					case 7:
						cc = CountryCode.GbAnNa;
						break;

					// UNI EN AnNa
					case 8:
						cc = CountryCode.UniAnNa;
						break;

					default:
						cc = CountryCode.Default;
						break;
				}

				// Each call builds new conversion tables, and this one instance is passed to both
				// GetStructureFromTekla and PopulateConnectionData so they share the same id
				// tables.
				TeklaToLORDEREL tsToLorderel = new TeklaToLORDEREL()
				{
					ConversionPointIdTable = TeklaToLORDEREL.CreateConversionTable(),
					ConversionSelectionIdTable = TeklaToLORDEREL.CreateConversionTable(),
					CountryCode = cc
				};

				// The open model must exist before PopulateConnectionData, which fills the
				// connection into it using the same tsToLorderel tables.
				SyneLin.OpenModel.OpenModel openModel = InfoGather.GetStructureFromTekla(tsToLorderel, cc);

				// Parse connection descriptor
				ConnectionDescriptor connectionDesc;
				// The descriptor comes from the Tekla installation path plus the base, secondary
				// and added members found for the project.
				connectionDesc = IxvolixConDescParser.GetConnectionDescriptor(TeklaStructuresInterface.GetTSPath(), selectedItems.BaseMember, selectedItems.SecondaryMember, selectedItems.MembersToAdd);
				TsParserToLorderel.PopulateConnectionData(tsToLorderel, openModel, selectedItems, connectionDesc);

				IList<Tuple<string, string, string, string>> fromMaterialtables = null;
				IList<Tuple<string, string, string>> fromMaterialCodes = null;

				// The flag is static and is set before ConnectionSrv is constructed; nothing here
				// sets it back.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var materialsProvider = new ConnectionSrv())
				{
					// The open model is converted to its web-service form once for each lookup,
					// and both lookups see the model after the connection has been populated.
					fromMaterialtables = materialsProvider.MatTableOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
					fromMaterialCodes = materialsProvider.MaterialCatalogOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
				}

				// SetMaterialInfo takes both override lists and an empty string, and its result is
				// converted back, replacing the local openModel used below.
				openModel = OpenModelWs.Ows2OpenModel(openModel.SetMaterialInfo(fromMaterialtables, fromMaterialCodes, ""));


				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				SyneLin.OpenModel.OpenModel openModelW = openModel;
				OpenModelResult openModelResult = new OpenModelResult();
				OpenModelResult endResultW = openModelResult;
				// The result set is empty: AddM2MRintoOMR gets an empty list and null, and
				// AddFasteners adds into openModelResult through its alias endResultW, since both
				// names refer to the same object.
				List<ResultOnMembers> resultOnMembers_0 = new List<ResultOnMembers>();
				OpenModelResultInternal.AddM2MRintoOMR(resultOnMembers_0, null);
				OpenModelResultInternal.AddFasteners(endResultW, resultOnMembers_0);
				// The same model and result objects go in as openModelLink and openModelW, with 0
				// and null for the last two arguments.
				ConDataContract conDataContract = PrideZa.OpenModelLink.OpenModelLink.ToConDataContract(openModelLink, openModelW, openModelResult, 0, null);
				return conDataContract;
			}
			catch (Exception ex)
			{
				var hasSentryEvent = ideaLogger.Error(nameof(LinkError.TeklaOpenFailed), ex, data: null);
				// After logging, the full exception text is shown to the user, then the bare throw
				// rethrows the original exception with its stack trace.
				MessageBox.Show(ex.ToString(10));
				throw;
			}
		}

		/// <summary>
		/// Repeats GetProjectData's steps but takes the project path from conn.Name and can replace
		/// the selected parts from the current Tekla selection; nothing is written to disk.
		/// </summary>
		public static ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
		{
			Model tsModel = TeklaStructuresInterface.GetModel();
			if (!TeklaStructuresInterface.AreWeConnected(tsModel))
			{
				throw new IxvolixFileException("Could not establish connection to the Tekla Structures, please open the interop application.");
			}

			// conn.Name is used directly as the Ixvolix project file path.
			IxvolixProject project = IxvolixProjectManager.LoadProject(conn.Name);

			SelectedItemsInTS selectedItems = TeklaStructuresInterface.GetIxvolixItems(project, tsModel);

			// The machinery will first get selected members, and then - if asked for,
			// it will also add members that correspond with the selected plates
			if (reInputParts)
			{
				// Members are gathered first, then the current selection is applied over them;
				// this runs before the try block, so failures here are not logged.
				var parts = TeklaStructuresInterface.SelectParts(tsModel);

				TeklaStructuresInterface.SetSelectedItems(selectedItems, parts);
			}
			try
			{
				// The three mappings in this file are separate copies, so a new country value has
				// to be added to each of them.
				CountryCode cc;
				switch (project.Country)
				{
					// AISC
					case 1:
						cc = CountryCode.AISC;
						break;

					// SIA
					case 2:
						cc = CountryCode.SIA;
						break;

					// DIN EN AnNa
					case 4:
						cc = CountryCode.DinAnNa;
						break;

					// AS ISO AnNa
					case 5:
						cc = CountryCode.AsAnNaIso;
						break;

					// SP
					case 6:
						cc = CountryCode.SP;
						break;

					// GB AnNa
					case 7:
						cc = CountryCode.GbAnNa;
						break;

					// UNI EN AnNa
					case 8:
						cc = CountryCode.UniAnNa;
						break;

					default:
						cc = CountryCode.Default;
						break;
				}

				TeklaToLORDEREL tsToLorderel = new TeklaToLORDEREL()
				{
					ConversionPointIdTable = TeklaToLORDEREL.CreateConversionTable(),
					ConversionSelectionIdTable = TeklaToLORDEREL.CreateConversionTable(),
					CountryCode = cc
				};

				SyneLin.OpenModel.OpenModel openModel = InfoGather.GetStructureFromTekla(tsToLorderel, cc);

				// Parse connection descriptor
				ConnectionDescriptor connectionDesc;
				connectionDesc = IxvolixConDescParser.GetConnectionDescriptor(TeklaStructuresInterface.GetTSPath(), selectedItems.BaseMember, selectedItems.SecondaryMember, selectedItems.MembersToAdd);
				TsParserToLorderel.PopulateConnectionData(tsToLorderel, openModel, selectedItems, connectionDesc);

				//change material tables wisely
				IList<Tuple<string, string, string, string>> fromMaterialtables = null;
				IList<Tuple<string, string, string>> fromMaterialCodes = null;
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var materialsProvider = new ConnectionSrv())
				{
					fromMaterialtables = materialsProvider.MatTableOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
					fromMaterialCodes = materialsProvider.MaterialCatalogOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
				}

				openModel = OpenModelWs.Ows2OpenModel(openModel.SetMaterialInfo(fromMaterialtables, fromMaterialCodes, ""));


				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				SyneLin.OpenModel.OpenModel openModelW = openModel;
				OpenModelResult openModelResult = new OpenModelResult();
				OpenModelResult endResultW = openModelResult;
				List<ResultOnMembers> resultOnMembers_0 = new List<ResultOnMembers>();
				OpenModelResultInternal.AddM2MRintoOMR(resultOnMembers_0, null);
				OpenModelResultInternal.AddFasteners(endResultW, resultOnMembers_0);
				ConDataContract conDataContract = PrideZa.OpenModelLink.OpenModelLink.ToConDataContract(openModelLink, openModelW, openModelResult, 0, null);
				return conDataContract;
			}
			catch (Exception ex)
			{
				var hasSentryEvent = ideaLogger.Error(nameof(LinkError.TeklaOpenFailed), ex, data: null);
				MessageBox.Show(ex.ToString(10));
				throw;
			}
		}

		/// <summary>
		/// A missing project file returns false without a log entry or message. Here the project is
		/// loaded before the Tekla connection is checked, which is the reverse of the static
		/// methods.
		/// </summary>
		private bool OpenProjAndExport(Window window)
		{
			if (!File.Exists(projectFileName))
			{
				return false;
			}

			IxvolixProject project = IxvolixProjectManager.LoadProject(projectFileName);

			Model tsModel = TeklaStructuresInterface.GetModel();
			if (!TeklaStructuresInterface.AreWeConnected(tsModel))
			{
				throw new IxvolixFileException("Could not establish connection to the Tekla Structures, please open the interop application.");
			}

			// The expected model folder is the project file's directory joined with the project's
			// ModelName, so a project in folder D with ModelName "M1" expects the model at D\M1.
			string dir = Path.GetDirectoryName(projectFileName);
			dir = Path.Combine(dir, project.ModelName);
			ModelInfo modelInfo = TeklaStructuresInterface.GetModelInfo(tsModel);

			// The string comparison is exact, so a difference in letter case or a trailing
			// separator counts as a different folder and triggers the copy.
			if (dir != TeklaStructuresInterface.GetModelPath(modelInfo))
			{
				// We have to be in the same dir
				if (!DirectoryTools.DirectoryCopy(TeklaStructuresInterface.GetEffectiveModelPath(), dir, false))
				{
					// This throw is outside the try block, so it reaches the dialog without being
					// logged or shown here.
					throw new IxvolixFileException(StringUtils.NewLineJoin("The model directory could not be created:", dir));
				}
			}

			// The items are read only after the folder has been checked or copied.
			SelectedItemsInTS selectedItems = TeklaStructuresInterface.GetIxvolixItems(project, tsModel);

			try
			{
				CountryCode cc;
				switch (project.Country)
				{
					// AISC
					case 1:
						cc = CountryCode.AISC;
						break;

					// SIA
					case 2:
						cc = CountryCode.SIA;
						break;

					// DIN EN AnNa
					case 4:
						cc = CountryCode.DinAnNa;
						break;

					// AS ISO AnNa
					case 5:
						cc = CountryCode.AsAnNaIso;
						break;

					// SP
					case 6:
						cc = CountryCode.SP;
						break;

					// GB AnNa
					case 7:
						cc = CountryCode.GbAnNa;
						break;

					// UNI EN AnNa
					case 8:
						cc = CountryCode.UniAnNa;
						break;

					default:
						cc = CountryCode.Default;
						break;
				}

				TeklaToLORDEREL tsToLorderel = new TeklaToLORDEREL()
				{
					ConversionPointIdTable = TeklaToLORDEREL.CreateConversionTable(),
					ConversionSelectionIdTable = TeklaToLORDEREL.CreateConversionTable(),
					CountryCode = cc
				};

				SyneLin.OpenModel.OpenModel openModel = InfoGather.GetStructureFromTekla(tsToLorderel, cc);

				// Parse connection descriptor
				ConnectionDescriptor connectionDesc;
				connectionDesc = IxvolixConDescParser.GetConnectionDescriptor(TeklaStructuresInterface.GetTSPath(), selectedItems.BaseMember, selectedItems.SecondaryMember, selectedItems.MembersToAdd);
				TsParserToLorderel.PopulateConnectionData(tsToLorderel, openModel, selectedItems, connectionDesc);

				IList<Tuple<string, string, string, string>> fromMaterialtables = null;
				IList<Tuple<string, string, string>> fromMaterialCodes = null;

				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var materialsProvider = new ConnectionSrv())
				{
					fromMaterialtables = materialsProvider.MatTableOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
					fromMaterialCodes = materialsProvider.MaterialCatalogOverridesFromOpenModel(OpenModelWs.OpenModel2Ows(openModel).Data);
				}

				openModel = OpenModelWs.Ows2OpenModel(openModel.SetMaterialInfo(fromMaterialtables, fromMaterialCodes, ""));


				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				SyneLin.OpenModel.OpenModel openModelW = openModel;
				OpenModelResult openModelResult = new OpenModelResult();
				OpenModelResult endResultW = openModelResult;
				List<ResultOnMembers> resultOnMembers_0 = new List<ResultOnMembers>();
				OpenModelResultInternal.AddM2MRintoOMR(resultOnMembers_0, null);
				OpenModelResultInternal.AddFasteners(endResultW, resultOnMembers_0);
				ConDataContract conDataContract = PrideZa.OpenModelLink.OpenModelLink.ToConDataContract(openModelLink, openModelW, openModelResult, 0, null);
				// The output name swaps the project file's extension for ModelExportFileSuffix.
				// WriteProjectToFile always returns true, so the export counts as a success
				// whenever the write does not throw.
				bool asd = WriteProjectToFile(conDataContract, Path.ChangeExtension(projectFileName, AppSettings.Default.ModelExportFileSuffix));

				return true;
			}
			catch (Exception ex)
			{
				var hasSentryEvent = ideaLogger.Error(nameof(LinkError.TeklaOpenFailed), ex, data: null);
				MessageBox.Show(ex.ToString(10));
				// Unlike the static methods, this path reports the failure by returning false
				// rather than rethrowing.
				return false;
			}
		}

		/// <summary>
		/// Writes the project to file. 
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			// The format comes from AppSettings, and from is passed through unchanged. Any write
			// failure can only show up as an exception, because the method returns true whenever
			// the call returns.
			FileTools.WriteIdeaModel(ideaProjectData, AppSettings.Default.IDEAConFileFormat, fileName, true, from);
			return true;
		}

		internal static string GetAppTempDir()
		{
			// Only builds the path under the local application data folder; the directory is not
			// created here.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppSettings.Default.AppTempSubdir);
		}

		/// <summary>
		/// Returns the path to a temp directory, due to dir accessibility uses the project
		/// </summary>
		/// <returns></returns>
		internal static string GetProjTempDir()
		{
			// A new GUID on every call gives a distinct subfolder under the effective model path;
			// the folder itself is not created here.
			return Path.Combine(TeklaStructuresInterface.GetEffectiveModelPath(), Guid.NewGuid().ToString());
		}
	}
}
