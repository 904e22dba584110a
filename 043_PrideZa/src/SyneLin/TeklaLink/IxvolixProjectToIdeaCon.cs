/*
 * Converts a connection selected in a running Tekla model into a ConDataContract, which is either
 * returned to the caller or written to a file. Each of the three entry points runs the same
 * sequence: check the Tekla connection, load the project, read the selected items, map the
 * project's design code to a country code, build and fill an OpenModel, convert its materials and
 * cross-sections through a self-hosted connection service, and export it. The static
 * GetProjectData and ReExportConnection return the contract and rethrow any conversion error after
 * reporting it. The dialog path first makes the project's Guid folder the current Tekla model,
 * writes the file, returns false on failure and commits model changes at the end.
 */
using ConModeler.Data;
using ConModeler.Data.Services;
using System;
using System.Windows;
using PrideZa.BimImporter;
using PrideZa.BimApi;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using Tekla.Structures.Model;
using SyneLin.MprlManager;
using PrideZa.TeklaShared;
using SyneLin.ConnectionService.Service;
using PrideZa.TeklaShared.Descriptors;
using System.IO;
using SyneLin.TeklaLink;
using Tekla.Structures.Dialog;
using PrideZa.ConProjectManager;
using System.Collections.Generic;
using PrideZa.OpenModelLink;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using PrideZa.Tekla;
using Sentry;
using PrideZa;

namespace SyneLin.TeklaLink
{
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		/// <summary>
		/// Project file path given at construction; only the dialog export path reads it.
		/// </summary>
		readonly string projectFileName;
		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		/// <summary>
		/// A single static logger is created once and shared by every instance and by the static
		/// entry points.
		/// </summary>
		static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaLoggerFactory.Create(typeof(IxvolixProjectToIdeaCon), PrideZa.Diagnostics.LoggerCreationOptions.PerApplicationLifetime);
		public override bool Export()
		{
			// Passes OpenProjAndExport to the dialog helper as the work to run; the helper's
			// result is returned as the export result.
			return IdeaWindowTools.OpenDialog(OpenProjAndExport);
		}

		/// <summary>
		/// Builds the contract in memory without writing anything. Conversion errors are logged,
		/// shown in a message box and sent to Sentry, then rethrown, so callers must still catch
		/// them.
		/// </summary>
		public static ConDataContract GetProjectData(string ixvolixFileName)
		{
			var model = new Model();
			// This check sits outside the try block, so a missing connection throws without the
			// message box or the logging.
			if (!model.GetConnectionStatus())
			{
				throw new Exception("No connection to Tekla");
			}

			IxvolixProject ixvolixProject = LoadIxvolixProject(ixvolixFileName);
			SelectedItemsInTS conSelection = GetSelectedItems(ixvolixProject, model);
			try
			{
				CountryCode countryCode;
				// Exact-value mapping: design codes 1, 2, 4, 5, 6 and 7 give country codes 8 to 13
				// in order, and 8 gives 5. Any other value, such as 3 or 0, falls to 1. For
				// example, DesignCode 6 gives (CountryCode)12.
				switch (ixvolixProject.DesignCode)
				{
					case 1:
						countryCode = (CountryCode)8;
						break;
					case 2:
						countryCode = (CountryCode)9;
						break;
					case 4:
						countryCode = (CountryCode)10;
						break;
					case 5:
						countryCode = (CountryCode)11;
						break;
					case 6:
						countryCode = (CountryCode)12;
						break;
					case 7:
						countryCode = (CountryCode)13;
						break;
					case 8:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var teklaToLORDEREL = new TeklaToLORDEREL();
				// Both id tables start empty for each conversion, so no ids carry over from an
				// earlier run.
				teklaToLORDEREL.ConversionPointIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);
				// The descriptor is built from the same selection that FillConnection then
				// receives, so both see the same objects, points and member buffer.
				ConnectionDescriptor conDescriptor = new ConnectionDescriptorBuilder().Build(conSelection.Objects, conSelection.Points, conSelection.MemberBuffer);
				teklaToLORDEREL.FillConnection(openModel, conSelection, conDescriptor);

				IList<Tuple<string, string, string, string>> materials = null;
				IList<Tuple<string, string, string>> profiles = null;

				// This is a static switch set before the service is constructed, and it stays set
				// for later code in the process.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = new ConnectionSrv())
				{
					// Both conversions run inside the using block; only the returned lists are
					// used after the service is disposed.
					materials = service.ConvertMaterials(openModel.Materials.GetAsList());
					profiles = service.ConvertSections(openModel.CrossSections.GetAsList());
				}

				// Replaces the openModel reference with the model returned by
				// ReplaceMaterialAndSectionTables, and that result is what gets exported.
				openModel = new ConDataContract2OpenTool(openModel, materials, profiles, "").ReplaceMaterialAndSectionTables();

				var openModelLink = new OpenModelLink();

				SyneLin.OpenModel.OpenModel om = openModel;
				// The export receives no analysis results: the result object holds a single empty
				// ResultOnMembers entry.
				OpenModelResult result = new OpenModelResult()
				{
					ResultOnMembers = new List<ResultOnMembers>() { new ResultOnMembers() }
				};

				ConDataContract conV2 = openModelLink.ExportToConDataContract(om, result, 0, null, null, null, null, null);

				return conV2;
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("GetProjectData Error", ex);
				MessageBox.Show(Localization.Translator.Instance.Translate(ex.GetBaseException().Message));
				var capture = SentrySdk.CaptureException(ex);
				throw;
			}
		}

		#region ReExport of existing connection
		/// <summary>
		/// Rebuilds the contract for a connection that has already been imported, reading its
		/// project file path from the connection's Data.Description.
		/// </summary>
		public static ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
		{
			var model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("No connection to Tekla");
			}

			IxvolixProject ixvolixProject = LoadIxvolixProject(conn.Data.Description);
			SelectedItemsInTS conSelection = GetSelectedItems(ixvolixProject, model);

			if (reInputParts) // Get all parts for reinput
			{
				// The extra parts go into the member buffer before the descriptor is built, so
				// they become part of the exported connection.
				List<Part> partList = GetAllParts();
				conSelection.AddRangeToMemberBuffer(partList);
			}

			try
			{
				CountryCode countryCode;
				switch (ixvolixProject.DesignCode)
				{
					case 1:
						countryCode = (CountryCode)8;
						break;
					case 2:
						countryCode = (CountryCode)9;
						break;
					case 4:
						countryCode = (CountryCode)10;
						break;
					case 5:
						countryCode = (CountryCode)11;
						break;
					case 6:
						countryCode = (CountryCode)12;
						break;
					case 7:
						countryCode = (CountryCode)13;
						break;
					case 8:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var teklaToLORDEREL = new TeklaToLORDEREL();
				teklaToLORDEREL.ConversionPointIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);
				ConnectionDescriptor conDescriptor = new ConnectionDescriptorBuilder().Build(conSelection.Objects, conSelection.Points, conSelection.MemberBuffer);
				teklaToLORDEREL.FillConnection(openModel, conSelection, conDescriptor);

				IList<Tuple<string, string, string, string>> materials = null;
				IList<Tuple<string, string, string>> profiles = null;

				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = new ConnectionSrv())
				{
					materials = service.ConvertMaterials(openModel.Materials.GetAsList());
					profiles = service.ConvertSections(openModel.CrossSections.GetAsList());
				}

				openModel = new ConDataContract2OpenTool(openModel, materials, profiles, "").ReplaceMaterialAndSectionTables();

				var openModelLink = new OpenModelLink();

				SyneLin.OpenModel.OpenModel om = openModel;
				OpenModelResult result = new OpenModelResult()
				{
					ResultOnMembers = new List<ResultOnMembers>() { new ResultOnMembers() }
				};

				ConDataContract conV2 = openModelLink.ExportToConDataContract(om, result, 0, null, null, null, null, null);

				return conV2;
			}
			catch (Exception ex)
			{
				var sentryId = ideaLogger.LogError("ReExportConnection Error", ex);
				MessageBox.Show(Localization.Translator.Instance.Translate(ex.GetBaseException().Message));
				var capture = SentrySdk.CaptureException(ex);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Returns false without a message when the project file does not exist. A missing Tekla
		/// connection or a failed directory switch throws before the try block, so those errors
		/// skip both the error handling and the final commit.
		/// </summary>
		bool OpenProjAndExport(Window window)
		{
			if (!File.Exists(projectFileName))
			{
				return false;
			}

			IxvolixProject ixvolixProject = LoadIxvolixProject(projectFileName);
			var model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("No connection to Tekla");
			}

			// check current model and set name of save file
			string saveDir = Path.GetDirectoryName(projectFileName);

			// For a project file in folder X with Guid G, the model directory becomes X\G.
			saveDir = Path.Combine(saveDir, ixvolixProject.Guid.ToString());

			ModelInfo modelInfo = model.GetInfo();
			// The comparison is an exact ordinal string match, so any difference in case or a
			// trailing separator also triggers the switch.
			if (!saveDir.Equals(modelInfo.ModelPath))
			{
				if (!new ModelHandler().SetCurrentDirectory(saveDir, false))
				{
					throw new Exception(Localization.Translator.Instance.Translate("There is problem with directory $\n$ Check if folder exists", saveDir));
				}
			}

			// The selection is read only after the switch, so it comes from the model in saveDir.
			SelectedItemsInTS conSelection = GetSelectedItems(ixvolixProject, model);

			try
			{
				CountryCode countryCode;
				switch (ixvolixProject.DesignCode)
				{
					case 1:
						countryCode = (CountryCode)8;
						break;
					case 2:
						countryCode = (CountryCode)9;
						break;
					case 4:
						countryCode = (CountryCode)10;
						break;
					case 5:
						countryCode = (CountryCode)11;
						break;
					case 6:
						countryCode = (CountryCode)12;
						break;
					case 7:
						countryCode = (CountryCode)13;
						break;
					case 8:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var teklaToLORDEREL = new TeklaToLORDEREL();
				teklaToLORDEREL.ConversionPointIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.ConversionSelectionIdTable = new Dictionary<int, int>();
				teklaToLORDEREL.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = teklaToLORDEREL.CreateOpenModel(countryCode);
				ConnectionDescriptor conDescriptor = new ConnectionDescriptorBuilder().Build(conSelection.Objects, conSelection.Points, conSelection.MemberBuffer);
				teklaToLORDEREL.FillConnection(openModel, conSelection, conDescriptor);

				IList<Tuple<string, string, string, string>> materials = null;
				IList<Tuple<string, string, string>> profiles = null;

				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = new ConnectionSrv())
				{
					materials = service.ConvertMaterials(openModel.Materials.GetAsList());
					profiles = service.ConvertSections(openModel.CrossSections.GetAsList());
				}

				openModel = new ConDataContract2OpenTool(openModel, materials, profiles, "").ReplaceMaterialAndSectionTables();

				var openModelLink = new OpenModelLink();

				SyneLin.OpenModel.OpenModel om = openModel;
				OpenModelResult result = new OpenModelResult()
				{
					ResultOnMembers = new List<ResultOnMembers>() { new ResultOnMembers() }
				};

				ConDataContract conV2 = openModelLink.ExportToConDataContract(om, result, 0,
																null, null, null, null, null);

				WriteProjectToFile(conV2, GetProjectFileName(), "");
				return true;
			}
			catch (Exception ex)
			{
				// Unlike the static methods, this path reports the error and returns false instead
				// of rethrowing.
				ideaLogger.LogError("ReExportConnection Error", ex);
				MessageBox.Show(Localization.Translator.Instance.Translate(ex.GetBaseException().Message));
				SentrySdk.CaptureException(ex);
				return false;
			}
			finally
			{
				// Runs whether the export succeeded or failed, so model changes are committed in
				// both cases.
				new ModelHandler().CommitChanges();
			}
		}

		/// <summary>
		/// Always returns true; any exception from Tools.WriteToFileName propagates to the caller.
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			Tools.WriteToFileName(ideaProjectData, fileName, true, from);
			return true;
		}

		internal static string GetAppTempDir()
		{
			// Combines the per-user local application data folder with ApplicationName.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationName);
		}

		internal static string GetProjTempDir()
		{
			// Each call returns a different path under the app folder because a new Guid is
			// generated; the folder itself is not created here.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}
	}
}
