/*
 * Links a Tekla model to connection projects stored on disk. It lists connection projects from
 * config files in a project directory and highlights a connection's bolts and beams in Tekla,
 * using the selection recorded in the connection's CreatedFrom string. It also turns the currently
 * selected Tekla objects into a new connection object. GetIdeaData regenerates a connection's
 * data, pushes it through a ConnectionSrv, may merge data extracted from a container file named by
 * a load-info file, cleans the project folders and then opens the designer. Static helpers write
 * and read TeklaProjectSelection XML files.
 */
using ConModeler.Data;
using CI.Common;
using CI.StructManager;
using CI.Translation;
using SyneLin.ConnectionHelper;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel.Connection;
using PrideZa.ConProjectManager;
using PrideZa.Tekla;
using PrideZa.Translation;
using PrideZa.Public;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SyneLin.TeklaLink
{
	public class TeklaProjectConnectionsVM : ProjectConnectionsVMnoSM
	{
		public TeklaProjectConnectionsVM(Tekla.Structures.Model.Model teklaModel, string projectDir, ButtonsEmum disableButton = ButtonsEmum.NoneDisabled) : base(null, typeof(TeklaProjectSelection), projectDir, nameof(Resource.projectCBFEM3D), nameof(Resource.ProjectControl3D_IntegrateConnection), disableButton)
		{
			this.TeklaModel = teklaModel;
		}

		/// <summary>
		/// Set only by the constructor; used to rebuild highlighted selections and to read the
		/// currently selected model objects.
		/// </summary>
		private Tekla.Structures.Model.Model TeklaModel
		{
			get;
		}

		/// <summary>
		/// Returns a folder beside the given file, named after the file without its extension, and
		/// creates it if absent. For example, "C:\p\model.db1" gives "C:\p\model".
		/// </summary>
		public static string GetProjectDirectoryPath(string pathProject)
		{
			string name = Path.GetFileNameWithoutExtension(pathProject);
			string projectDir = Path.GetDirectoryName(pathProject);
			string ideaDirectory = Path.Combine(projectDir, name);
			DirectoryInfo diProject = Directory.CreateDirectory(Path.Combine(projectDir, name));

			return ideaDirectory;
		}

		/// <summary>
		/// Gives a null result, not an empty one, when the directory does not exist or when any
		/// exception occurs while reading it, so callers must check for null.
		/// </summary>
		public override Task<IEnumerable<IConnectionVM>> ReadConnectionsAsync(string ideaDirectory)
		{
			if (!Directory.Exists(ideaDirectory))
			{
				return Task.FromResult<IEnumerable<IConnectionVM>>(null);
			}

			return Task.Factory.StartNew(() =>
			{
				try
				{
					// Searches only the top level of the directory; each matching config file
					// becomes one connection view model.
					string[] files = Directory.GetFiles(ideaDirectory, DefaultFileNames.ProjectConfigName);

					// ToArray builds every view model inside the try, so a failure is caught here
					// rather than during later enumeration by the caller.
					ICollection connections = files.Select(q => TeklaProjectVMnoSM.CreateConnVM(q, typeof(TeklaProjectSelection))).ToArray();

					return connections.Cast<IConnectionVM>();
				}
				catch (Exception)
				{
					return null;
				}
			});
		}

		public override void HighLightConnection(IConnectionVM conn)
		{
			// A null connection clears the Tekla highlight by passing an empty list.
			if (conn == null)
			{
				ArrayList colPars = new ArrayList();

				ConModelerNet.Instance.HilightPartsInTS(colPars);
				return;
			}

			if (!CanHighLightConnection(conn))
			{
				return;
			}

			// Rebuilds the selection from the primary object stored in CreatedFrom, then
			// highlights its bolts followed by its beams.
			SelectedItemsInTS sel = SelectedItemsInTS.FromPrimaryObject(TeklaSelectionInfo.FromString(conn.CreatedFrom).PrimaryObject, TeklaModel);

			ArrayList col = new ArrayList(sel.Bolts.ToArray());
			col.AddRange(sel.Beams.ToArray());
			ConModelerNet.Instance.HilightPartsInTS(col);
		}

		public override void GenerateIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager, Action<bool> callback)
		{
			callback(true);
		}

		public override bool UpdateIdeaData(IConnectionVM conn, CallerManager CallerManager)
		{
			// GenerateProjectData inside GetIdeaData reads PrecedureType, so it must be set before
			// the call; isCalc false opens the designer without the calculation-error flag.
			CallerManager.PrecedureType = TypeOfPrecedure.SaveConnection;
			return GetIdeaData(conn, CallerManager, false);
		}

		public override void OpenIdeaConnection(IConnectionVM conn)
		{
			if (conn == null)
			{
				return;
			}
			// Tekla signs stay unfiltered while the designer opens; afterwards the status is reset
			// and the filter is applied again.
			TeklaSigns.UnFilterTeklaSigns();
			OpenDesignerConnection(conn.ProjectPath, null);
			TeklaSigns.SetStatus(false);
			TeklaSigns.FilterTeklaSign();
		}

		public override void UpdateItemAndAnalyse(IConnectionVM selectedItem, CallerManager CallerManager)
		{
			// isCalc true makes GetIdeaData open the designer with
			// ErrorIdeaOpenFile.ErrorInCalculation.
			GetIdeaData(selectedItem, CallerManager, true);
		}

		/// <summary>
		/// Returns false only for a null connection and true once the designer has been opened. The
		/// ConnectionSrv is disposed before the designer opens.
		/// </summary>
		public bool GetIdeaData(IConnectionVM conn, CallerManager CallerManager, bool isCalc = false)
		{
			if (conn == null)
			{
				return false;
			}
			ConDataContract generatedConnection = GenerateProjectData(conn, CallerManager.PrecedureType);
			foreach (var item in generatedConnection.CsData)
			{
				item.Value.Connection.AddFiles(true);
			}
			using (var _conService = new ConnectionSrv())
			{
				_conService.UpdateConnections(conn.ProjectPath, 0);
				foreach (var item in _conService.Service.Project.ConnectionData.CsData)
				{
					item.Value.Connection.AddFiles(true);
				}
				foreach (var item in _conService.GeneratedConnection.CsData)
				{
					item.Value.Connection.AddFiles(true);
				}

				// Existing main-member and secondary-member CreatedFrom files under the project
				// path are deleted when that path exists.
				if (FileSystem.FileExists(conn.ProjectPath))
				{
					if (FileSystem.FileExists(FileSystem.CombinePaths(conn.ProjectPath, SettNames.CreatedFrom_namePartMainMember)))
					{
						FileSystem.RemoveFile(FileSystem.CombinePaths(conn.ProjectPath, SettNames.CreatedFrom_namePartMainMember));
					}
					if (FileSystem.FileExists(FileSystem.CombinePaths(conn.ProjectPath, SettNames.CreatedFrom_namePartSecMember)))
					{
						FileSystem.RemoveFile(FileSystem.CombinePaths(conn.ProjectPath, SettNames.CreatedFrom_namePartSecMember));
					}
				}

				string directory = _conService.ProjectManager.ProjectInfo.ProjectDirectory;
				string loadFile = DefaultFileNames.LoadsImportDirectory;
				var first = _conService.GeneratedConnection.CsData.FirstOrDefault();

				// The load-info path is keyed by the first generated connection's GUID: directory,
				// loads import folder, then <guid>\Info.json.
				string file = PathSaveAdapter.SaveAsConnection(directory, loadFile, FileSystem.CombinePaths(first.Value.Connection.ConnGuid.ToString(), "Info.json"));

				// Any summary Info.json for the same GUID is removed.
				string directoryPath = Path.Combine(_conService.ProjectManager.ProjectInfo.ProjectDirectory, DefaultFileNames.SummaryDirectory);
				first = _conService.GeneratedConnection.CsData.FirstOrDefault();

				string filePath = Path.Combine(directoryPath, FileSystem.CombinePaths(first.Value.Connection.ConnGuid.ToString(), "Info.json"));
				if (FileSystem.FileExists(filePath))
				{
					FileSystem.RemoveFile(filePath);
				}

				ConDataContract data = null;
				ConnectionLoadInfo loadInfo = null;
				// The load-info XML is read only if the file exists. Its CommandPrideZa path is
				// used only when that file also exists.
				if (FileSystem.FileExists(file))
				{
					using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
					using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
					{
						loadInfo = new XmlSerializer(typeof(ConnectionLoadInfo)).Deserialize(sr) as ConnectionLoadInfo;
						string str = loadInfo.CommandPrideZa;
						if (loadInfo != null)
						{
							if (FileSystem.FileExists(loadInfo.CommandPrideZa))
							{
								string name = Path.GetFileNameWithoutExtension(str);
								// Each extraction gets its own temp folder: the container name
								// plus the first 8 characters of a new GUID, for example "beam1"
								// followed by "1a2b3c4d".
								string tempProjectDir = string.Concat(Path.GetTempPath(), "\\", name, Guid.NewGuid().ToString().Substring(0, 8));
								IdeaProject ip = new IdeaProject(null);
								FileSystem.ExtractFilesOfContainerFile(str, tempProjectDir);
								// Takes the first 3D project file in the extracted summary folder.
								// Connection data is read only when the container has the
								// connection file extension, compared case-insensitively.
								string filename = FileSystem.ListFiles(Path.Combine(tempProjectDir, DefaultFileNames.SummaryDirectory), DefaultFileNames.FilterProjectFileName3d, SearchOption.TopDirectoryOnly)[0];
								if (string.Equals(Path.GetExtension(str), DefaultFileNames.ConnectionFileExtension, StringComparison.OrdinalIgnoreCase))
								{
									data = GetConnection(filename);
								}
								ip.Dispose();
							}
						}
					}
				}

				// The generated data is applied first; extracted data, with its load info, is
				// applied after it, and only when it was read.
				_conService.Service.UpdateConnections(generatedConnection);
				if (data != null)
				{
					_conService.Service.UpdateConnections(data, loadInfo);
					foreach (var item in data.CsData)
					{
						item.Value.Connection.AddFiles(true);
					}
				}

				// Cleans the connection folder, checks that the connection was created, then
				// cleans the project folder, in that order.
				_conService.ProjectManager.CleanConnectionFolder();

				_conService.IsConnectionCreated();

				_conService.ProjectManager.CleanProjectFolder();
			}
			if (isCalc == false)
			{
				OpenDesignerConnection(conn.ProjectPath, null);
				TeklaSigns.SetStatus(false);
				TeklaSigns.FilterTeklaSign();
			}
			else
			{
				OpenDesignerConnection(conn.ProjectPath, ErrorIdeaOpenFile.ErrorInCalculation);
			}
			return true;
		}

		/// <summary>
		/// Maps codes 1, 2, 4, 5 and 6 to code names, for example 4 gives "EN_3Dv5". Any other
		/// value, including 3, gives "6.0".
		/// </summary>
		private string GetTextOfDesignCode(int designCode)
		{
			switch (designCode)
			{
				case 1:
					return "EN";
				case 2:
					return "EN_3Dv4";
				case 4:
					return "EN_3Dv5";
				case 5:
					return "EN_2020";
				case 6:
					return "EN_DK";
				default:
					return "6.0";
			}
		}

		/// <summary>
		/// Converts the selected Tekla objects and validates the result. On an ApplicationException
		/// it displays and logs the message, restores the signs and returns null. Any other
		/// exception is displayed, logged and rethrown. On success it returns the connection's
		/// unique object ID.
		/// </summary>
		public override string CreateNewIdeaObject(int myDesignCode, CallerManager CallerManager)
		{
			TeklaToIdeaCon connection;
			try
			{
				// Status is cleared and signs are unfiltered before conversion; both paths that
				// return set the status to false and reapply the filter.
				this.Status = null;
				TeklaSigns.SetStatus(false);
				TeklaSigns.UnFilterTeklaSigns();

				connection = TeklaConvertor.ConvertToConnection(TeklaModel.SelectModelObjects(), myDesignCode, true);
				connection.Validate();
			}
			catch (ApplicationException ex)
			{
				TeklaProjectVMnoSM.DisplayErrorCalculation(ex.Message);
				ErrorLog.LogError(ex.Message);
				TeklaSigns.FilterTeklaSign();
				TeklaSigns.SetStatus(false);
				return null;
			}
			catch (Exception ex2)
			{
				TeklaProjectVMnoSM.DisplayErrorCalculation(ex2.Message);
				ErrorLog.LogError(ex2.Message);
				throw;
			}
			TeklaSigns.SetStatus(false);
			TeklaSigns.FilterTeklaSign();
			if (connection == null)
			{
				return null;
			}
			return connection.GetUniqueObjectID();
		}

		/// <summary>
		/// Resolves the model path to a full path and creates the target directory if needed.
		/// FileMode.Create then overwrites any existing file with the UTF-8 XML of the selection.
		/// </summary>
		public static void CreateProjectFile(int designCode, IxvolixProject selectionDescriptor, string teklaProject, string fullFileName)
		{
			string completeModelName = Path.GetFullPath(teklaProject);
			TeklaProjectSelection vmProject = TeklaProjectConnectionsVM.CreateProject(designCode, selectionDescriptor, completeModelName);
			string directoryName = Path.GetDirectoryName(fullFileName);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
			using (StreamWriter sr = new StreamWriter(new FileStream(fullFileName, FileMode.Create, FileAccess.Write), Encoding.UTF8))
			{
				new XmlSerializer(typeof(TeklaProjectSelection)).Serialize(sr, vmProject);
			}
		}

		/// <summary>
		/// FileMode.Open throws if the file is missing; the XML is deserialized as a
		/// TeklaProjectSelection.
		/// </summary>
		public static TeklaProjectSelection ReadProjectFromFile(string fullFileName)
		{
			TeklaProjectSelection res;
			using (FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
			using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
			{
				TeklaProjectSelection toReturn = new XmlSerializer(typeof(TeklaProjectSelection)).Deserialize(sr) as TeklaProjectSelection;
				fs.Close();
				res = toReturn;
			}
			return res;
		}

		/// <summary>
		/// ProjectDir takes only the model file name without its extension, for example
		/// "C:\m\Tower.db1" gives "Tower".
		/// </summary>
		private static TeklaProjectSelection CreateProject(int designCode, IxvolixProject selectionDesc, string teklaProject)
		{
			TeklaProjectSelection project = new TeklaProjectSelection();
			project.ProjectDir = (Path.GetFileNameWithoutExtension(teklaProject));
			project.NameCompleteModel = teklaProject;
			project.DesignCode = designCode;
			project.SelectionDescriptor = selectionDesc;

			return project;
		}
	}
}
