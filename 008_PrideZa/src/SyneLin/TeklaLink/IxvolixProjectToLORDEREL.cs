/*
 * Exports the connections at a saved Ixvolix project's primary member to an .ideaCon file next to
 * the project. Export passes its work as a callback to IdeaWindowTools.OpenDialog and returns that
 * call's result. The callback loads the project and requires a live Tekla connection. It opens the
 * project's model folder when that differs from the open model, rebuilds the Tekla selection and
 * writes the XML produced for it.
 */
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Tekla;
using PrideZa.TeklaLink;
using PrideZa.TeklaLink.ExportStrategy;
using PrideZa.TeklaLink.GUI.Helpers;
using PrideZa.TeklaShared;
using Singletons;
using System;
using System.Collections.Generic;
using System.IO;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink 
{
	public class IxvolixProjectToLORDEREL : ExportStrategy
	{
		private readonly string projectFileName;
		private IIdeaLogger _logger = LogManager.GetLogger(typeof(IxvolixProjectToLORDEREL), default(LoggerCreationOptions));

		public IxvolixProjectToLORDEREL(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}
		public override bool Export()
		{
			return IdeaWindowTools.OpenDialog(window =>
			{
				// A missing project file gives false, with no log entry or message.
				if (!File.Exists(this.projectFileName))
				{
					return false;
				}
				IxvolixProject ixvolixProject = IxvolixProject.Load(this.projectFileName);
				Model model = new Model();
				// This check and the model opening below sit outside the try, so their exceptions
				// are not handled by its catch and leave the callback.
				if (!model.GetConnectionStatus())
				{
					throw new SystemException("ExportCurrentFEProject: No connection to Tekla.");
				}
				// ModelFilePath is resolved relative to the project file's folder; Path.Combine
				// returns it unchanged when it is rooted.
				string modelFolder = Path.GetDirectoryName(this.projectFileName);
				modelFolder = Path.Combine(modelFolder, ixvolixProject.ModelFilePath);

				ModelInfo modelInfo = model.GetInfo();
				// This is an exact string comparison, so a path that differs only in case or by a
				// trailing separator still reopens the model.
				if (modelFolder != modelInfo.ModelPath)
				{
					if (!new ModelHandler().Open(modelFolder, false))
					{
						throw new SystemException("Could not find property files at: " + modelFolder);
					}
				}
				SelectedItemsInTS selectedItems = TeklaConverterService.ConvertIxvolixProjectToTeklaSelection(ixvolixProject, model);
				try
				{
					CountryCode countryCode;

					// Project codes 1, 2 and 4 to 8 map to fixed CountryCode values; 3 and any
					// other value fall back to 1.
					switch (ixvolixProject.CountryCode)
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

					TeklaStructurePrideZaDirect s = new TeklaStructurePrideZaDirect();
					s.SelectedItems = selectedItems;

					// A single group requests only the connections of the primary member.
					List<BIMItemsGroup> groups = new List<BIMItemsGroup>
					{
						new BIMItemsGroup
						{
							Items = new List<BIMItemId>
							{
								new BIMItemId
								{
									Id = selectedItems.PrimaryMemberId,
									Type = BIMItemType.Member
								}
							},
							Type = RequestedItemsType.Connections
						}
					};
					string modelXml = s.GetModelForSelectionXML(countryCode, groups);

					// Any existing file at the project path with its extension changed is
					// overwritten; for example, a/b.xml becomes a/b.ideaCon.
					File.WriteAllText(Path.ChangeExtension(this.projectFileName, ".ideaCon"), modelXml);
				} 
				catch (Exception ex)
				{
					// Failures inside the try are logged, sent to CreateNewSentryIssue and shown
					// in a message box, and the callback then returns false.
					_logger.LogError("Failed to export", ex, null);
					Functions.CreateNewSentryIssue(ExceptionToString.FormatExceptionMessages(ex, 10));
					IdeaMicroMsgBox.Show(ex.Message);
					return false;
				}
				return true;
			});
		}
	}
}
