/*
 * Writes the current Tekla connection selection out as a project. WriteProject names the file from
 * the sorted ids of the selected beams and asks before overwriting. It converts the model to an
 * open model for the selection's design code and removes members and plates the connection service
 * does not report as used. It then builds a connection project and saves it through
 * WriteProjectToFile, which works in a new temporary folder on each call. Beside the project it
 * writes an XML TeklaProjectSelection holding the saved selection, participating beam ids, code
 * and model name. A declined overwrite or any failure inside the try returns an empty string, and
 * success returns the project file path.
 */
namespace SyneLin.TeklaLink
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;

	using Prideza.Tekla.Gk;

	using SyneLin.ConnectionHelper;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Result;
	using SyneLin.TeklaShared.TeklaToInput;
	using PrideZa.TeklaCBFEM.Tekla;
	using PrideZa.TeklaCBFEM.TeklaToIDEA;

	using PrideZa.Api.ConnectionModel.Extensions;
	using PrideZa.BimApi;
	using PrideZa.BimImporter.Importers.Tekla;
	using PrideZa.ConProjectManager.Connection;
	using PrideZa.Diagnostics;
	using PrideZa.OpenModelLink.Helpers;
	using PrideZa.Plugin;
	using PrideZa.Tekla;
	using PrideZa.TeklaCBFEM.Models;
	using PrideZa.TeklaShared.AddinSelection;
	using PrideZa.TeklaShared.Descriptors;
	using PrideZa.TeklaShared.Selection;
	using PrideZa.TeklaShared.TeklaToLORDEREL;

	using Sentry;

	using Tekla.Structures.Model;

	/// <summary>
	/// Project writer.
	/// </summary>
	public class SaveToTeklaProjectStrategy : IProjectStorage
	{
		/// <summary>
		/// Static, so one logger is shared by all instances.
		/// </summary>
		private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaLoggerFactory.GetIdeaLogger(PathTools.LogFile, LoggerCreationOptions.AppendLoggerWithAutoFlush);

		/// <summary>
		/// Initializes a new instance of the <see cref="SaveToTeklaProjectStrategy"/> class.
		/// </summary>
		/// <param name="projectDir">Project output dir.</param>
		public SaveToTeklaProjectStrategy(string projectDir)
		{
			this.ProjectDir = projectDir;
		}

		/// <summary>
		/// Gets the project dir.
		/// </summary>
		private string ProjectDir { get; }

		/// <inheritdoc/>
		public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
		{
			// create project name from beam ids
			string fileName = this.GetConnectionFileName(teklaSelection);
			// GetConnectionFileName throws when no beams are selected, and that exception is
			// outside the try and reaches the caller.
			string projectFile = Path.Combine(this.ProjectDir, fileName);

			if (File.Exists(projectFile))
			{
				// ask to overwrite
				bool result = IdeaWindowTools.ConfirmOverwrite(projectFile);
				// Declining clears Topmost on the main window and returns the same empty string
				// used for failure.
				if (!result)
				{
					Application.Current.MainWindow.Topmost = false;
					return string.Empty;
				}
			}

			try
			{
				// create IDEA intput
				CountryCode countryCode;
				// Any code value not listed here falls back to CountryCode.EN.
				switch (teklaSelection.GetCountryCodeVersion())
				{
					case ProjectModelProperties.CodeUSA:
						countryCode = CountryCode.USA;
						break;
					case ProjectModelProperties.CodeCanada:
						countryCode = CountryCode.CAN;
						break;
					case ProjectModelProperties.CodeUK:
						countryCode = CountryCode.GBR;
						break;
					case ProjectModelProperties.CodeAustralia:
						countryCode = CountryCode.AUS;
						break;
					case ProjectModelProperties.CodeInternational:
						countryCode = CountryCode.INT;
						break;
					case ProjectModelProperties.CodeNewZealand:
						countryCode = CountryCode.NZL;
						break;
					case ProjectModelProperties.CodeSouthAfrica:
						countryCode = CountryCode.ZAF;
						break;
					default:
						countryCode = CountryCode.EN;
						break;
				}

				var converter = new TeklaToLORDEREL();
				converter.ConversionPointIdTable = new ConversionIdTable();
				converter.ConversionSelectionIdTable = new ConversionIdTable();

				converter.CountryCode = countryCode;
				OpenModel teklaOpenModel = converter.ImportStructureFromTekla(countryCode);

				// The descriptor is built from the selection's template, beams and plates, then
				// passed with the open model so the converter adds the selection to it.
				var connectionDescriptor = TeklaDescriptorLogic.DefaultDescriptor.SelectionToConnectionDescription(teklaSelection.ToConnectionTemplateForTekla(), teklaSelection.Beams(), teklaSelection.Plates());
				converter.TeklaSelectedItemsInTS(teklaOpenModel, teklaSelection, connectionDescriptor);

				// delete unused connected members
				IList<Tuple<string, string, string, string>> usedMembers = null;
				IList<Tuple<string, string, string>> usedPlates = null;
				// The service runs in-process for the two queries and is disposed right after.
				// Both queries get the same model serialized to XML before anything is removed.
				SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
				using (var connectionService = new SyneLin.ConnectionService.Service.ConnectionSrv())
				{
					usedMembers = connectionService.GetUsedMembers(teklaOpenModel.OpenModelContractPackage().ToXmlString());
					usedPlates = connectionService.GetUsedPlates(teklaOpenModel.OpenModelContractPackage().ToXmlString());
				}

				// Members and plates missing from the used lists are dropped, and the result is
				// turned back into an OpenModel.
				teklaOpenModel = teklaOpenModel.DeleteUnusedConnectedMembers(usedMembers, usedPlates, "").ToOpenModel();

				var openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				OpenModelResult opMrc = new OpenModelResult();
				List<ResultOnMembers> calculationResults = new List<ResultOnMembers>();
				// A single empty ResultOnMembers entry is supplied as the result data for
				// CreateContractProject.
				calculationResults.Add(new ResultOnMembers());
				opMrc.ResultOnMembers = calculationResults;

				ConModeler.Data.ConDataContract ideaProjectData = openModelLink.CreateContractProject(teklaOpenModel, opMrc, 0, null, null, null, null);

				// Every connection in the new project has its setup flagged dirty before saving.
				foreach (var part in ideaProjectData.Cons)
				{
					part.Value.Setup.IsDirty = true;
				}

				ideaLogger.LogInformation($"Converted Input {projectFile}", null);
				bool wr = WriteProjectToFile(ideaProjectData, projectFile, Settings.PluginName);
				// Settings.ProjectFileName is appended to the project path as plain text, not
				// combined as a path segment.
				string projFileLoc = projectFile + Settings.ProjectFileName;

				IxvolixProject ixvolixProject = teklaSelection.ToIxvolixProject();
				string[] allBeams = TeklaToInputHelper.GetBeams(Path.GetDirectoryName(projectFile), Settings.ProjectExtension);
				List<int> beams = teklaSelection.Beams().Select(b => b.Identifier.ID).ToList();
				beams.Sort();
				// Stored with the same sorted, separator-joined ids that name the file, e.g. beams
				// 40 and 12 become 12 then 40 joined by Settings.ProjectFileNameSeparator.
				ixvolixProject.SetParticipatingBeams(string.Join(Settings.ProjectFileNameSeparator, beams.Select(id => id.ToString())));

				TeklaProjectSelection meSelection = new TeklaProjectSelection();
				meSelection.SetIxvolixProject(ixvolixProject);
				meSelection.SetIncludeConCom(ixvolixProject.IsIncludeConCom);
				meSelection.SetCountryCode(ixvolixProject.GetCountryCodeVersion());
				meSelection.SetModelName(ixvolixProject.GetModelName());

				var projSelection = meSelection;

				// FileMode.Create replaces any earlier selection file, and the XML is written as
				// UTF-8.
				using (var fs = new FileStream(projFileLoc, FileMode.Create, FileAccess.Write))
				using (var sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
				{
					new System.Xml.Serialization.XmlSerializer(typeof(TeklaProjectSelection)).Serialize(sw, projSelection);
				}
			}
			catch (Exception e)
			{
				// Failures are logged under the class name, shown through GetErrorMessage(e, 10)
				// and reported as an empty string.
				Sentry.SentryId sentryId = ideaLogger.LogError(nameof(SaveToTeklaProjectStrategy), e, null);
				ExceptionHandlingExt.ShowErrorMessage(ExceptionHandlingExt.GetErrorMessage(e, 10));

				bool isBiMInterface = ExceptionHandlingExt.IsBimInterface(e);
				return string.Empty;
			}

			return projectFile;
		}

		/// <summary>
		/// Create connection file name.
		/// </summary>
		/// <param name="teklaSelection">Tekla selection.</param>
		/// <returns>File name.</returns>
		internal string GetConnectionFileName(SelectedItemsInTS teklaSelection)
		{
			// Throws rather than returning a name when the selection has no beams.
			if (teklaSelection.Beams().Count == 0)
			{
				throw new Exception("No main member in connection");
			}

			List<int> ids = teklaSelection.Beams().Select(b => b.Identifier.ID).ToList();
			ids.Sort();
			// Sorting makes the name independent of selection order, e.g. ids 40, 12, 27 give 12,
			// 27, 40 joined by the separator, then the extension.
			string projectName = string.Join(Settings.ProjectFileNameSeparator, ids.Select(id => id.ToString()));
			return projectName + Settings.ProjectExtension;
		}

		/// <summary>
		/// Writes the project to the file.
		/// </summary>
		/// <param name="ideaProjectData">The idea project data.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="from">Name of the program claiming the writing.</param>
		/// <returns>True if successfully written.</returns>
		public bool WriteProjectToFile(ConModeler.Data.ConDataContract ideaProjectData, string fileName, string from = "")
		{
			// Each call gets a fresh GUID-named working folder, which is handed to
			// SaveDataContractToProject with the target file name. The method returns true unless
			// that save throws.
			string projectDirTemp = GetProjTempDir();
			ProjectFile.SaveDataContractToProject(ideaProjectData, projectDirTemp, fileName, true, from, null);
			return true;
		}

		/// <summary>
		/// Return application temporary directory.
		/// </summary>
		/// <returns>Full path to temporary directory.</returns>
		internal static string GetAppTempDir()
		{
			// Per-user folder under LocalApplicationData named after the plugin.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Settings.PluginName);
		}

		/// <summary>
		/// Return project specific temporary directory.
		/// </summary>
		/// <returns>Full path to temporary directory.</returns>
		internal static string GetProjTempDir()
		{
			// A new GUID on each call, so separate calls get separate folders.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}
	}
}
