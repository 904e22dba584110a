/*
 * Handles command events, resets controller state and exports model data to disk, all on the
 * current connection that ConnectorAccess holds for this controller. Finished commands pass
 * connection info back to ConnectorAccess. ExportModelAndResults compares its argument's text
 * against three fixed file names to choose what to write: a tab-separated attribute dictionary,
 * the internal open model as XML, or member results as XML. For the results export,
 * FillMemberResults builds one OpenModelResult by walking each member's sections and every
 * non-seismic load case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.UI.Common;
using CI.StructModelPresentation;
using CI.ServicesPresentation;
using CI.Common;
using GALVENO.Services;
using GALVENO.StructModel;
using StructuralModelTools;
using ResultsProvider;
using GALVENO.Services.Common;
using GALVENO.StructModel.BaseTypes;
using GALVENO.StructModel.LibraryTypesLoading;
using CI.CodeLibrary;
using GALVENO.StructModel.LibraryTypesSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.LibraryTypesMaterial;
using System.IO;
using CI.Utilities;
using System.Windows;
using GALVENO.StructModel.Helpers;
using System.Threading;
using System.Windows.Threading;
using System.Xml;
using MessageBox = System.Windows.MessageBox;
using CI.DataModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Microsoft.Win32;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using CI.Communication.Common;
using GALVENO.Results;
using System.Xml.Serialization;
using PrideZa.Plugin;
using SyneLin.OpenModel.Loading;
using StructuralModelTools.API;
using StructuralModelTools.Creator;
using StructuralModelTools.Creator.ResultsToSMCreator;
using StructuralModelTools.Creator.Validators;
using StructuralModelTools.Managers;

namespace GALVENO.StartupApp
{
	public partial class MainViewController : NotifyPropertyChangedImpl
	{
		private void OnCommandExecuted(CmdExecutionEventArg args)
		{
			ExecuteCommand(args);
		}

		/// <summary>
		/// On Finish, a task with a model code sends that code and returns, so ConInfo is not sent
		/// as well. Without a task id or model code, ConInfo is sent only when present. Any other
		/// status resends the last connection info.
		/// </summary>
		private void ExecuteCommand(CmdExecutionEventArg args)
		{
			if (args.Status == CmdExecutionEventArg.CommandStatus.Finish)
			{
				if (args.HasTaskId)
				{
					if (args.ModelCode != null)
					{
						ConnectorAccess.ConnectionSetConInfoFromExternalApplication(this, args.ModelCode.ToString());
						return;
					}
				}

				if (args.ConInfo != null)
				{
					ConnectorAccess.ConnectionSetConInfoFromExternalApplication(this, args.ConInfo.ToString());
				}
			}
			else
			{
				ConnectorAccess.ConnectionSetConInfoFromExternalApplication(this, ConnectorAccess.LastConInfo());
			}
		}

		private void ScheduleTextUpdate(string text)
		{
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
			{
			}));
		}

		/// <summary>
		/// Clears busy, result and command flags and the pending texts. The connection request is
		/// reset before the current connection is set to null.
		/// </summary>
		private void ResetState2()
		{
			pendingMessage = String.Empty;
			isBusy = false;
			isSynchronizeEnabled = false;
			hasResults = false;
			isModelerCommandEnabled = false;
			isGeneratorFlagD = false;
			pendingText = String.Empty;
			lastSavedPath = String.Empty;

			// Connection: remove current information
			ConnectorAccess.ConInfoRequestReset(this, ConnectionsManager.Instance);
			ConnectorAccess.SetCurrentCon(this, null);
		}

		/// <summary>
		/// Write the dictionary, the model or the results selected by the parameter to disk
		/// </summary>
		/// <param name="deserializeConObject"></param>
		private void ExportModelAndResults(object deserializeConObject)
		{
			// The three checks are separate ifs on exact string matches, so at most one export
			// runs per call.
			if (string.Equals(deserializeConObject.ToString(), "ConInfo_Dictionaries.txt"))
			{
				using (var writer = Context.ServicesCommon.FileService.CreateStreamWriter(Context.ResourceFacade.GetString("conInfoFileDict", @"ProgramData\PrideZa\StructuralModel\ConInfo_Dictionaries.txt", "")))
				{
					// Starts from the cross-section attribute dictionary; model attributes with
					// the same key overwrite its entries.
					var dictionaryCS = CrossSectionTypeCreator.AttributesInMatCSDictionary();
					foreach (var o in ConnectorAccess.GetCurrentCon(this).Project.Model.Attributes)
					{
						string cePath = o.Key.ToString();
						// Keeps the first 25 characters and trims trailing ']' characters, so
						// "Steel [S235]" becomes "Steel [S235".
						string ceName = new string(o.Value.ToString().Take(25).ToArray()).TrimEnd(']');
						dictionaryCS[cePath] = ceName;
					}

					// Lines are sorted by name, and each begins with resource text "707" followed
					// by the key and the name, separated by tabs.
					foreach (KeyValuePair<string, string> keyValuePair in dictionaryCS.OrderBy(key => key.Value))
					{
						writer.WriteLine($"{Context.ResourceFacade.GetString("707")}\t{keyValuePair.Key}\t{keyValuePair.Value}");
					}
				}
			}

			if (string.Equals(deserializeConObject.ToString(), "ModelInternal.xml"))
			{
				// The open model object is filled from the current project and then serialized.
				var tempLorderel = ConnectionHlpr.AcessOpenModelNoMessages();
				ConnectionHlpr.CreateOpenModelWriter(tempLorderel).GetOpenModelInternalNoMessages(ConnectorAccess.GetCurrentCon(this).Project);

				string fileName = Context.ResourceFacade.GetString("IdeaOpenModelFileName", @"ProgramData\PrideZa\StructuralModel\ModelInternal.xml", "");
				var serializer = new XmlSerializer(typeof(SyneLin.OpenModel.OpenModel));

				// FileMode.Create replaces any existing file at this path.
				Stream fs = Context.ServicesCommon.FileService.OpenWrite(fileName, FileMode.Create);
				try
				{
					// UTF8Encoding created without arguments writes no byte order mark.
					var writer = new XmlTextWriter(fs, new UTF8Encoding());
					serializer.Serialize(writer, tempLorderel);
					writer.Close();
				}
				finally
				{
					fs?.Close();
				}
			}

			if (string.Equals(deserializeConObject.ToString(), "ModelResultsInternal.xml"))
			{
				var omResult = ConnectionHlpr.AccessOpenModelResultNoMessages();
				// Results are computed before the dialog is shown, so the work is done even if the
				// user cancels.
				FillMemberResults(ConnectorAccess.GetCurrentCon(this).Project.Model.GetContainer<GALVENO.StructModel.Structure.IMember1D>().ToList(), ConnectorAccess.GetCurrentCon(this), omResult);

				Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
				dlg.DefaultExt = ".xml";
				dlg.FileName = "ModelResults.xml";
				dlg.Filter = Context.ResourceFacade.GetString("57");

				// Show save file dialog box
				bool? result = dlg.ShowDialog();

				// Process save file dialog box results
				if (result == true)
				{
					var serializer = new XmlSerializer(typeof(SyneLin.OpenModel.Result.OpenModelResult));
					// The chosen name is forced to the .xml extension, and an existing file is
					// overwritten.
					FileStream fs = Context.ServicesCommon.FileService.OpenWrite(Path.ChangeExtension(dlg.FileName, ".xml"), FileMode.Create);
					var writer = new XmlTextWriter(fs, new UTF8Encoding());
					// Unlike the model export, this output is indented.
					writer.Formatting = Formatting.Indented;
					serializer.Serialize(writer, omResult);
					writer.Close();
					fs?.Close();
				}
			}
		}

		/// <summary>
		/// Fills iomres with one ResultOnMembers whose Members hold the internal forces of each
		/// selected member that has sections. The list is added even when no member qualifies. The
		/// forces struct is reused across calls and passed by ref.
		/// </summary>
		private static void FillMemberResults(List<GALVENO.StructModel.Structure.IMember1D> selectedMembers, IServiceInputParam ci, OpenModelResult iomres)
		{
			CI.DataModel.IContainer<ILoadCase> loadCases = ci.Project.Model.GetContainer<ILoadCase>();

			ResultsProvider1DInternalForcesForLORDEREL resultsProviderInternalForces = new ResultsProvider1DInternalForcesForLORDEREL(ci);

			CI.DataModel.IContainer<GALVENO.StructModel.Structure.IMember1D> member1DContainer = ci.Project.Model.GetContainer<GALVENO.StructModel.Structure.IMember1D>();

			iomres.ResultOnMembers = new List<ResultOnMembers>();
			ResultOnMembers r = new ResultOnMembers();
			Member1DInternalForces forces = default(Member1DInternalForces);
			foreach (var structMember in selectedMembers)
			{
				// Members reporting zero sections are left out of the output.
				int iMax = resultsProviderInternalForces.Provider.GetSectionsCount(structMember);
				if (iMax > 0)
				{
					// The member Id is made of the digits in the name, e.g. "M7" gives 7
					// and "M12" gives 12. A name without digits makes Convert throw.
					int num = Convert.ToInt32(new string(structMember.Name.Where(char.IsDigit).ToArray()));

					SyneLin.OpenModel.Result.Member member = new SyneLin.OpenModel.Result.Member();
					member.Id = num;
					member.MemberType = SyneLin.OpenModel.Result.MemberType.Member1D;
					var irm = new ResultOnMember(member, SyneLin.OpenModel.Result.ResultType.InternalForces);
					for (int iSection = 0; iSection < iMax; ++iSection)
					{
						// Section index goes in Inx, with Inx2 fixed at 0, to look up the section
						// and its position.
						var zIdentSection = new FEMIdent(true, 0);
						zIdentSection.Inx = iSection;
						zIdentSection.Inx2 = 0;
						GALVENO.Results.IIdentSection identSection = null;
						resultsProviderInternalForces.Provider.GetSectionForIndex(TypeResults.InternalForces, structMember, zIdentSection, out identSection);
						ResultOnSection irs = new ResultOnSection();
						irs.Position = identSection.Position;
						foreach (ILoadCase loadCase in loadCases)
						{
							// Seismic and seismic spectrum load cases are skipped, so each section
							// gets one result per remaining load case.
							if (loadCase.SubType != LoadCaseSubType.Seismic && loadCase.SubType != LoadCaseSubType.SeismicSpectrum)
							{
								ResultOfInternalForces ir = new ResultOfInternalForces();
								irs.AbsoluteRelative = SyneLin.OpenModel.Result.AbsoluteRelative.Absolute;
								ir.Loading = new ResultOfLoading() { Id = loadCase.Id, LoadingType = SyneLin.OpenModel.Result.LoadingType.LoadCase };
								ir.Loading.Items.Add(new ResultOfLoadingItem() { Coefficient = 1.0 });
								// Uses the first combination description for the load case, or
								// null if there is none.
								var cD = ci.Project.CombiManager.GetCombiDescriptions(ci.Project.Model, loadCase).FirstOrDefault();
								// The provider reads the current load case and direction from its
								// settings, so both must be set before GetInternalForces.
								resultsProviderInternalForces.Provider.Settings.Selection.LoadCases.Current = loadCase;
								resultsProviderInternalForces.Provider.Settings.Selection.InternalForces.Direction = InternalForceDirection.Fx;
								resultsProviderInternalForces.GetInternalForces(structMember, iSection, ref cD, ref forces);
								// Values are narrowed from double to float, and shear Vy and Vz
								// are stored as Qy and Qz.
								ir.N = (float)forces.N;
								ir.Qy = (float)forces.Vy;
								ir.Qz = (float)forces.Vz;
								ir.Mx = (float)forces.Mx;
								ir.My = (float)forces.My;
								ir.Mz = (float)forces.Mz;
								irs.Results.Add(ir);
							}
						}
						// The section is added after all its load cases, in section index order.
						irm.Results.Add(irs);
					}
					r.Members.Add(irm);
				}
			}
			iomres.ResultOnMembers.Add(r);
		}
	}
}
