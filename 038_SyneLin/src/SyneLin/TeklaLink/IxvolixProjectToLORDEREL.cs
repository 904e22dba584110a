/*
 * Reopens a connection that was saved earlier as a project file and rebuilds its analysis input
 * from the live Tekla model. Export passes OpenProjAndExport to IdeaWindowTools.OpenDialog.
 * OpenProjAndExport loads the saved selection and checks that Tekla is connected. It then makes
 * sure the model folder beside the project file is the one open, resolves the saved items in that
 * model and sends the selection's beam to the converter as a connection request. The converter's
 * output is written as a new result file next to the project. Conversion failures are logged,
 * shown and returned as false, while connection or model-open failures throw to the caller.
 */
namespace SyneLin.TeklaLink
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows;

	using Prideza.Tekla.Gk;

	using SyneLin.ConnectionHelper;
	using SyneLin.OpenModel;
	using SyneLin.TeklaShared.TeklaToInput;
	using PrideZa.TeklaCBFEM.Tekla;
	using PrideZa.TeklaCBFEM.TeklaToIDEA;

	using PrideZa.BimImporter.Importers.Tekla;
	using PrideZa.ConProjectManager.Connection;
	using PrideZa.Diagnostics;
	using PrideZa.Diagnostics.PluginAdapter;
	using PrideZa.Plugin;
	using PrideZa.Tekla;
	using PrideZa.TeklaCBFEM.Models;
	using PrideZa.TeklaLink.ExportStrategy;
	using PrideZa.TeklaShared.Descriptors;
	using PrideZa.TeklaShared.Selection;

	using Tekla.Structures.Model;

	/// <summary>
	/// Opens a saved ixvolix project in the model and exports its connection.
	/// </summary>
	public class IxvolixProjectToLORDEREL : ExportStrategy
	{
		private readonly string projectFileName;

		/// <summary>
		/// Logger used only by the catch block below, appending to PathTools.LogFile.
		/// </summary>
		private PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaLoggerFactory.GetIdeaLogger(PathTools.LogFile, LoggerCreationOptions.AppendLoggerWithAutoFlush);

		/// <summary>
		/// Initializes a new instance of the <see cref="IxvolixProjectToLORDEREL" /> class.
		/// </summary>
		/// <param name="projectFileName">Project file name.</param>
		public IxvolixProjectToLORDEREL(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export() => IdeaWindowTools.OpenDialog(OpenProjAndExport);

		/// <summary>
		/// Opens ixvolix project document and call its export.
		/// </summary>
		/// <param name="window">Window for messagebox.</param>
		/// <returns>Boolean if Idea project was successfully created.</returns>
		private bool OpenProjAndExport(Window window)
		{
			// A missing project file gives a plain false with no message, before Tekla is touched.
			if (!File.Exists(projectFileName))
			{
				return false;
			}

			IxvolixProject teklaSelection = IxvolixProject.LoadProjectFromFilePath(projectFileName);

			var myModel = new Tekla.Structures.Model.Model();
			if (!myModel.GetConnectionStatus())
			{
				throw new Exception("Not connected to Tekla");
			}

			// model + project = memory must be initialized to find some parts (bolts, beams)
			string teklaProjectDir = Path.GetDirectoryName(projectFileName);
			// The model folder is the project file's folder plus the stored model name, e.g.
			// project dir/12_40 with model name M gives dir/M.
			teklaProjectDir = Path.Combine(teklaProjectDir, teklaSelection.GetModelName());

			ModelInfo teklaModelInfo = myModel.GetInfo();
			// Plain string comparison, so the model is reopened whenever the paths differ in text,
			// even only by case or a trailing separator.
			if (teklaProjectDir != teklaModelInfo.ModelPath)
			{
				if (!new ModelHandler().Open(teklaProjectDir, false))
				{
					throw new Exception($"Cannot create project in directory {teklaProjectDir}");
				}
			}

			// Runs after the model check, since it resolves the saved selection against myModel.
			var teklaSelectionInTS = SelectedItemsInTS.GetInfoFromIxvolixProjectFile(teklaSelection, myModel);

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

				TeklaStructurePrideZaDirect csharpConvertor = new TeklaStructurePrideZaDirect();

				csharpConvertor.TeklaSelectedItemsInTS(teklaSelectionInTS);

				CountryCode ideaCountryCode = countryCode;
				var exportedItems = new List<BIMItemsGroup>();
				var exportedItemsGr = new BIMItemsGroup();
				var itemsToExport = new List<BIMItemId>();

				// Only the resolved BeamId is requested, as one member item in a single group
				// asking for connections.
				var itemId = new BIMItemId();
				itemId.Id = teklaSelectionInTS.BeamId;
				itemId.Type = BIMItemType.Member;

				itemsToExport.Add(itemId);

				exportedItemsGr.Items = itemsToExport;
				exportedItemsGr.Type = RequestedItemsType.Connections;

				exportedItems.Add(exportedItemsGr);

				string outputLorderelFile = csharpConvertor.ImportStructureFromTekla(ideaCountryCode, exportedItems);

				// The result file name comes from the project file name through
				// ReplaceCaseInsensitive with Settings.ProjectExtension.
				TeklaToInputHelper.CreateNewResultFile(projectFileName.ReplaceCaseInsensitive(Settings.ProjectExtension), outputLorderelFile);
			}
			catch (Exception exc)
			{
				// Errors are logged under the tag TeklaStructureOpen5, shown through
				// GetErrorMessage(exc, 10) and turned into false. Exceptions thrown before the
				// try, such as the connection check, reach the caller instead.
				Sentry.SentryId sentryId = ideaLogger.LogError("TeklaStructureOpen5", exc, null);
				ExceptionHandlingExt.ShowErrorMessage(ExceptionHandlingExt.GetErrorMessage(exc, 10));

				bool isBiMInterface = ExceptionHandlingExt.IsBimInterface(exc);
				return false;
			}

			return true;
		}
	}
}
