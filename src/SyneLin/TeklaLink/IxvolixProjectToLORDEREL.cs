using PrideZa.Diagnostics;
using PrideZa.Tekla;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using PrideZa.TeklaLink.ExportStrategy;
using System;
using System.Linq;
using System.Windows;
using PrideZa.TeklaBasic;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Export strategy that loads a saved Ixvolix project file, switches the Tekla model to the one
	/// it names and writes a connection project next to that file.
	/// </summary>
	public class IxvolixProjectToLORDEREL : ExportStrategy
	{
	    private readonly string projectFileName;
	    private IIdeaLogger ideaLogger = LoggingHelper.CreatePluginLogger("TeklaLink.IxvolixProjectToLORDEREL");

	    public IxvolixProjectToLORDEREL(string projectFileName)
	    {
	        this.projectFileName = projectFileName;
	    }

	    /// <summary>
	    /// Converts selected Ixvolix project to Tekla project and immediately perform an export to PrideZa
	    /// </summary>
	    public override bool Export ()
		{
			return IdeaWindowTools.OpenDialog(OpenProjAndExport);
		}

		/// <summary>
		/// Returns false without any dialog output when the project file is gone; failures after
		/// the model is opened are logged, shown and also return false.
		/// </summary>
		private bool OpenProjAndExport(Window window)
		{
			if (!System.IO.File.Exists(this.projectFileName))
				return false;

			IxvolixProject ixvolixProject = IxvolixProjectFactory.ReadProjectFromFile(this.projectFileName);

			Tekla.Structures.Model.Model model = TeklaBasic.Instance.TeklaModel;
			// Checked before any model path is compared, because GetInfo and ModelHandler need a
			// live connection; this case throws instead of returning false.
			if (!model.GetConnectionStatus())
			{
				throw new ApplicationException(@"Connection to Tekla is lost. Please restart the plug-in and try it again.");
			}

			string projFileName = System.IO.Path.GetDirectoryName(this.projectFileName);
			projFileName = System.IO.Path.Combine(projFileName, ixvolixProject.TeklaProjectFileName);
			Tekla.Structures.Model.ModelInfo modelInfo = model.GetInfo();
			// The model path is taken relative to the Ixvolix file's folder, so a plain string
			// compare decides whether another model must be opened; a path differing only in case
			// or trailing separator also triggers an open.
			if (projFileName != modelInfo.ModelPath)
			{
				if (!new Tekla.Structures.Model.ModelHandler().Open(projFileName, false))
				{
					throw new ApplicationException(@"Unable to rename model to " + projFileName);
				}
			}

			// Built before the try block, so a failure selecting beams propagates to the caller
			// instead of being logged here.
			SelectedItemsInTS teklaSelection = ixvolixProject.GetSelection(model);

			try
			{
				var countryCode = Utils.IxvolixToIdea.GetCountryCodeEN1993(ixvolixProject.CountryId);

				TeklaStructurePrideZaDirect converter = new TeklaStructurePrideZaDirect();
				converter.SetProjectSelection(teklaSelection);

				var en = countryCode;
				var bimItemsGroups = new System.Collections.Generic.List<PrideZa.Plugin.BIMItemsGroup>();
				var selectedItemTekla = bimItemsGroups;
				var requestedItems = new PrideZa.Plugin.BIMItemsGroup();
				var selectedItemsOfRequested = new System.Collections.Generic.List<PrideZa.Plugin.BIMItemId>();
				var modelItem = new PrideZa.Plugin.BIMItemId();
				// All selected beam IDs go into one member item, and Connections is the requested
				// type, so one group asks for the connections of the whole selection.
				modelItem.ID = teklaSelection.GetTeklaSelectedBeamsIDs();
				modelItem.Type = PrideZa.Plugin.BIMItemType.Member;
				selectedItemsOfRequested.Add(modelItem);

				requestedItems.Items = selectedItemsOfRequested;
				requestedItems.RequestedItemsType = PrideZa.Plugin.RequestedItemsType.Connections;
				selectedItemTekla.Add(requestedItems);
				string ideaProject = converter.SaveTeklaProject(en, bimItemsGroups);

				// The output name keeps the Ixvolix file's folder and base name; for
				// "C:\p\job.ixvolix" it becomes "C:\p\job.StructuralConnectionTS.ideaCon".
				Utils.IDEA.OpenIDEA(System.IO.Path.ChangeExtension(this.projectFileName, "StructuralConnectionTS.ideaCon"), ideaProject);
			}
			catch (Exception ex)
			{
				var sentryId = ideaLogger.LogError("Create IDEA connection from Ixvolix", ex);
				System.Windows.MessageBox.Show(ExceptionHelper.GetMessage(ex, 10));
				Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
				return false;
			}

			return true;
		}

	}
}
