/*
 * Wraps a connection data provider in a plugin that opens or creates a connection project, then
 * edits, calculates, reports on and saves its connections by string id. OpenProject, directly or
 * through LoadDataContract and SerializeDataContract, creates the wsService and wsServiceInterface
 * pair that most other methods read. CloseProject destroys that pair and clears the fields, so a
 * project must be closed before the next OpenProject. Most connection methods convert the id to a
 * Guid with ConverterToGuid and call the provider. Editing methods then call SaveConnectionData,
 * which pushes the changed data to the hidden calculation module. Many methods catch errors, log
 * them and return null or a resource message, while OpenProject, Save, SaveAsProject and Cancel
 * rethrow.
 */
using System.Text;
using System;
using PrideZa.Plugin;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyneLin.OpenModel.Connection;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin;
using SyneLin.Common;
using System.IO;
using SyneLin.Services;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using Unity;
using PrideZa.Diagnostics;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using PrideZa.LORDERELToConnection;
using PrideZa.ConnHiddenCalculator;
using PrideZa.ConnHiddenCalculator.Resources;
using PrideZa.ConnHiddenCalculator.Services;
using PrideZa.AppAutomation;
using GALVENO.StructModel.Structure;
using CI.Common;
using CI.GraphicModel;
using PrideZa.AppErrorHandler;
using Newtonsoft.Json;

namespace App.Holders
{
	internal partial class ConnHiddenCheckPlugin : IConnHiddenCheck, IDisposable, IConnectionCalcService
	{
		#region Administration

		/// <summary>
		/// Shared by all instances and assigned once by the static constructor, after InitOnce.
		/// </summary>
		private static IViewport viewport;

		/// <summary>
		/// Project loaded from an existing file in OpenProject; CloseProject disposes it and clears
		/// it.
		/// </summary>
		private IIdeaProject ideaProject;

		/// <summary>
		/// Holds the connection model. It is set by SerializeDataContract or by the new-project
		/// branch of OpenProject, and CloseProject destroys it and sets it to null. Most methods
		/// dereference it without a check, so they need an open project.
		/// </summary>
		private ConDataProviderService wsService;

		/// <summary>
		/// In this code it is always assigned the same object as wsService. The report and open
		/// methods cast it back to ConDataProviderService to reach ConnectionModel.
		/// </summary>
		private IWsService wsServiceInterface;

		/// <summary>
		/// Contract last deserialized from a .wsdata file by LoadDataContract.
		/// </summary>
		private ConDataContract dataContract;

		private readonly IMprlManager mprlManager;

		/// <summary>
		/// Hidden calculation module used for reports, for opening a connection in the app and for
		/// receiving modifications. In this code the new-project branch of OpenProject creates it.
		/// </summary>
		private ConModuleHiddenCalc conModuleHiddenCalc;

		private IIdeaLogger PluginLogger;

		/// <summary>
		/// Dispose guard: once it is true, ReleaseResources does nothing.
		/// </summary>
		private bool m_disposedValue;

		public ConnHiddenCheckPlugin()
		{
			// The logger is created first, so every later method can log. mprlManager comes from
			// the IoC container and is later passed to each IdeaProject that OpenProject loads.
			PluginLogger = CreatePluginLogger();
			mprlManager = IoCContainer.Container.Resolve<IMprlManager>();
		}

		/// <summary>
		/// Callback object handed to the data provider when the provider is created; CloseProject
		/// destroys it together with the provider.
		/// </summary>
		private ServiceCallback ServiceCallback { get; set; }

		/// <summary>
		/// Path of the project's .wsdata file. For an existing project file it is the project path
		/// plus ".wsdata"; for a new project it is Connections/data.wsdata in the working
		/// directory.
		/// </summary>
		private string WsDataFile { get; set; }

		/// <summary>
		/// Save writes to this path and throws when it is null or empty.
		/// </summary>
		private string CurrentProjectFilePath { get; set; }

		static ConnHiddenCheckPlugin()
		{
			// A static constructor runs once per application domain, before the type is first
			// used, so InitOnce always runs before the shared viewport is created.
			InitOnce();
			viewport = CreateViewport();
		}

		/// <summary>
		/// Milliseconds passed to Task.Wait by Calculate and CalculateBuckling. The backing field
		/// is static, so a change applies to every instance.
		/// </summary>
		public static int CalculationTimeLimit { get => calculationTimeLimit; set => calculationTimeLimit = value; }

		/// <summary>
		/// 60 * 1000 * 60 = 3,600,000 ms, which is one hour.
		/// </summary>
		private static int calculationTimeLimit = 60 * 1000 * 60; // 60 minut

		internal string ProjectRootDir { get; set; }

		internal string ProjectDir { get; set; }

		#endregion Administration

		#region IConnHiddenCheck

		void IConnectionCalcService.SetDataContract(ConDataContract dataContract)
		{
			// Replaces the model data of the open provider. Precondition: wsService must already
			// be set.
			PluginLogger.LogTrace("Set connection data", null);
			wsService.ConnectionModel.SetData(dataContract);
		}

		/// <summary>
		/// Calculation
		/// </summary>
		public ConnectionResultsData Calculate(string connectionId)
		{
			// Stays null unless results are fetched, so any failure, a timeout included, makes
			// Calculate return null instead of throwing.
			ConnectionResultsData outputResults = null;

			// Called before the try block, so an exception thrown here reaches the caller.
			CiCodeToLicenceFeature.RegisterNewPlugInOrProduct(typeof(ConnHiddenCheckPlugin));

			try
			{
				PluginLogger.LogDebug($"{nameof(Calculate)} start");
				PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

				var connID = ConverterToGuid.ToGuid(connectionId);

				// The calculation runs on a thread-pool task, so the calling thread can stop
				// waiting once the time limit passes.
				Task<CalculateAllResult> task = Task.Run(() =>
				{
					return this.wsService.CalculateAll(connID);
				});
				task.ConfigureAwait(false);

				// Wait returns false if the task is still running after CalculationTimeLimit
				// milliseconds, one hour by default. An exception inside the task surfaces here as
				// an AggregateException and is caught below.
				bool completedWithoutTimeOut = task.Wait(ConnHiddenCheckPlugin.CalculationTimeLimit);

				if (!completedWithoutTimeOut)
				{
#pragma warning disable S112 // General exceptions should never be thrown
                    // The provider is told to stop, and the thrown exception is caught by the
                    // handler below, which logs it and leaves outputResults null.
                    this.wsService.StopCalculationSafety();
					PluginLogger.LogWarning("Timeout exceeded", null);
					throw new Exception("Timeout exceeded");
#pragma warning restore S112 // General exceptions should never be thrown
                }

				PluginLogger.LogInformation($"Getting connection results ({connectionId})", null);

				// The results are read from the provider by connection Guid once the task has
				// finished; the task's CalculateAllResult is not used.
				outputResults = this.wsService.GetBasicConnectionData(connID);

				PluginLogger.LogInformation($"End of getting connection results ({connectionId})", null);
				PluginLogger.LogInformation("Calculation started", null);
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Calculation failed", e);
			}
			finally
			{
				// Runs on success, failure and timeout alike.
				RecoverInitState();
			}

			return outputResults;
		}

		/// <summary>
		/// Calculation
		/// </summary>
		public ConnectionResultsData CalculateBuckling(string connectionId)
		{
			// As in Calculate, any failure or timeout makes this method return null.
			ConnectionResultsData outputResults = null;

			CiCodeToLicenceFeature.RegisterNewPlugInOrProduct(typeof(ConnHiddenCheckPlugin));

			try
			{
				PluginLogger.LogDebug($"{nameof(CalculateBuckling)} start");
				PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

				var connID = ConverterToGuid.ToGuid(connectionId);

				// Same flow as Calculate except that the task runs CalculateBuckling; the results
				// are read with the same GetBasicConnectionData call.
				Task<CalculateAllResult> task = Task.Run(() =>
				{
					return this.wsService.CalculateBuckling(connID);
				});
				task.ConfigureAwait(false);

				bool completedWithoutTimeOut = task.Wait(ConnHiddenCheckPlugin.CalculationTimeLimit);

				if (!completedWithoutTimeOut)
				{
#pragma warning disable S112 // General exceptions should never be thrown
					this.wsService.StopCalculationSafety();
					PluginLogger.LogWarning("Timeout exceeded", null);
					throw new Exception("Timeout exceeded");
#pragma warning restore S112 // General exceptions should never be thrown
				}

				PluginLogger.LogTrace($"Getting buckling results ({connectionId})", null);

				outputResults = this.wsService.GetBasicConnectionData(connID);

				PluginLogger.LogTrace($"End of getting connection results ({connectionId})", null);
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Buckling calculation failed", e);
			}
			finally
			{
				RecoverInitState();
			}

			return outputResults;
		}


		/// <summary>
		/// Cancel igoing calculation
		/// </summary>
		public void Cancel()
		{
			try
			{
				// With no open project the call does nothing.
				if (this.wsService != null)
				{
					PluginLogger.LogTrace("User initaited canceling of calculation", null);
					PluginLogger.LogInformation("Stopping calculation", null);
					this.wsService.StopCalculationSafety();
				}
			}
			catch (Exception E)
			{
				PluginLogger.LogError("Canceling of calculation failed", E);
				// Unlike the calculation methods, a failure while stopping is rethrown to the
				// caller after it is logged.
				throw;
			}
		}

		/// <summary>
		/// Gets connection model
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public ConnectionData GetConnectionModel(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetConnectionModel)} start");

			// There is no try block, so an invalid id or a missing project throws to the caller.
			Guid conID = ConverterToGuid.ToGuid(connectionId);
			return wsService.GetConnectionModel(conID);
		}

		/// <summary>
		/// Generate report file
		/// </summary>
		public ReportResponse GenerateReport(string connectionId, ConnReportSettings settings)
		{
			PluginLogger.LogDebug($"{nameof(GenerateReport)} start");

			var conId = ConverterToGuid.ToGuid(connectionId);
			// Precondition: the id must match a connection in the loaded data, because the numeric
			// Id of the match is read on the next lines without a check.
			var conn = ((ConDataProviderService)wsServiceInterface).ConnectionModel.GetData().Connections.FirstOrDefault(c => c.Value.Identifier.Guid == conId);
			var cp = new ConnectionPoint();
			cp.Id = conn.Value.Id;

			// The start parameter combines the open project with a point that carries the matched
			// connection's numeric Id. The private overload and OpenConnectionInApp build it the
			// same way.
			IModuleStartParam<IConnectionPoint> param = new ModuleStartParam<IConnectionPoint>(ideaProject, cp, true);

			// The module is started hidden and then asked for a report. The value it returns goes
			// into Base64, and the module's Port goes into the same response.
			conModuleHiddenCalc.SetVisible(false);
			conModuleHiddenCalc.Start(param);
			var reportId = conModuleHiddenCalc.Connection.GenerateReport(cp.Id, settings);

			var report = new ReportResponse();
			report.Port = conModuleHiddenCalc.Port;
			report.Base64 = reportId;

			return report;
		}

		/// <summary>
		/// Shared steps for the Word and PDF exports: find the connection, start the hidden module
		/// invisibly, then pass its Connection automation object to the supplied action.
		/// </summary>
		private void GenerateReport(string connectionId, ConnReportSettings settings, Action<IConnectionAutomation> generate)
		{
			PluginLogger.LogDebug($"{nameof(GenerateReport)} start");

			var conId = ConverterToGuid.ToGuid(connectionId);
			var conn = ((ConDataProviderService)wsServiceInterface).ConnectionModel.GetData().Connections.FirstOrDefault(c => c.Value.Identifier.Guid == conId);
			var cp = new ConnectionPoint();
			cp.Id = conn.Value.Id;

			IModuleStartParam<IConnectionPoint> param = new ModuleStartParam<IConnectionPoint>(ideaProject, cp, true);

			conModuleHiddenCalc.SetVisible(false);
			conModuleHiddenCalc.Start(param);

			generate.Invoke(conModuleHiddenCalc.Connection);
		}

		public void GenerateReportWord(string connectionId, string filePath, ConnReportSettings settings)
		{
			// Passes an action that writes a Word report of the connection to filePath.
			GenerateReport(connectionId, settings, (c) => c.GenerateWordReport(1, filePath, settings));
		}

		public void GenerateReportPdf(string connectionId, string filePath, ConnReportSettings settings)
		{
			// Passes an action that writes a PDF report of the connection to filePath.
			GenerateReport(connectionId, settings, (c) => c.GeneratePdfReport(1, filePath, settings));
		}

		public void OpenConnectionInApp(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(OpenConnectionInApp)} start");

			var conId = ConverterToGuid.ToGuid(connectionId);
			var conn = ((ConDataProviderService)wsServiceInterface).ConnectionModel.GetData().Connections.FirstOrDefault(c => c.Value.Identifier.Guid == conId);
			var cp = new ConnectionPoint();
			cp.Id = conn.Value.Id;

			IModuleStartParam<IConnectionPoint> param = new ModuleStartParam<IConnectionPoint>(ideaProject, cp, true);

			// Uses the same lookup and start as the report methods, but the module is made visible
			// and then opened with the connection's numeric Id as text.
			conModuleHiddenCalc.SetVisible(true);
			conModuleHiddenCalc.Start(param);
			conModuleHiddenCalc.OpenApp(conn.Value.Id.ToString());
		}

		public string GetConnectionCost(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetConnectionCost)} start");
			var connID = ConverterToGuid.ToGuid(connectionId);
			// Returns the provider's cost string unchanged. Nothing is caught here, so failures
			// reach the caller.
			var cost = wsService.GetConnectionCost(connID);
			return cost;
		}

		/// <summary>
		/// Get jsoon string with all connection data
		/// </summary>
		/// <returns>
		/// <see langword="JSON"/> srting with connection data
		/// </returns>
		public string GetAllConnectionData(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetAllConnectionData)} start");
			PluginLogger.LogTrace($"Get all data of the connection {connectionId}", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);
				// Serialized with Json.NET default settings. On failure the caller gets a resource
				// message rather than JSON.
				return JsonConvert.SerializeObject(wsService.GetAllConnectionData(conID));
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Getting all connection data failed", e);
				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		/// <summary>
		/// Apply template to the calculated connection
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="templateFilePath">full name of template file</param>
		/// <param name="connTemplateSetting"></param>
		/// <param name="mainMember"></param>
		/// <param name="attachedMembers"></param>
		/// <returns><see cref="string"/></returns>
		public string ApplySimpleTemplate(string connectionId, string templateFilePath, ApplyConnTemplateSetting connTemplateSetting, int mainMember, List<int> attachedMembers)
		{
			PluginLogger.LogDebug($"{nameof(ApplySimpleTemplate)} start");
			PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

			try
			{
				// Stays null when connTemplateSetting is null, and null is then passed to the
				// provider. Four settings are copied here; ApplyTemplate also copies NumOperations
				// and sets UpdateParts.
				ConModeler.ConnectionPlugIn.DataContract.TemplateSetting templateSettings = null;
				if (connTemplateSetting != null)
				{
					PluginLogger.LogTrace("Create template settings with applying connection geometry", null);

					templateSettings = new ConModeler.ConnectionPlugIn.DataContract.TemplateSetting();
					templateSettings.UpdateTemplate = connTemplateSetting.UpdateTemplate;
					templateSettings.CaseActionVariant = connTemplateSetting.CaseActionVariant;
					templateSettings.CaseLoadSetting = connTemplateSetting.CaseLoadSetting;
					templateSettings.CaseSectionVar = connTemplateSetting.CaseSectionVar;
				}

				Guid conID = ConverterToGuid.ToGuid(connectionId);
				// mainMember and attachedMembers go to the provider unchanged. SaveConnectionData
				// then pushes the updated data to the hidden module.
				wsService.ApplySimpleTemplate(conID, templateFilePath, templateSettings, mainMember, attachedMembers);

				SaveConnectionData();
				PluginLogger.LogInformation("Template was applied successfully", null);

				// Callers can tell success from failure only by which resource string comes back.
				return ResourceString.TemplateSussesfully;
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Applying of template failed", e);
				return ResourceString.EvaluateExpressionFailedTitleConn;
			}

		}

		public string ApplyTemplate(string connectionId, string conTemplateFileName, ApplyConnTemplateSetting connTemplateSetting)
		{
			PluginLogger.LogDebug($"{nameof(ApplyTemplate)} start");
			PluginLogger.LogInformation($"ConnectionId = {connectionId}", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);

				ConModeler.ConnectionPlugIn.DataContract.TemplateSetting templateSettings = null;
				if (connTemplateSetting != null)
				{
					templateSettings = new ConModeler.ConnectionPlugIn.DataContract.TemplateSetting();
					templateSettings.UpdateTemplate = connTemplateSetting.UpdateTemplate;
					templateSettings.CaseActionVariant = connTemplateSetting.CaseActionVariant;
					templateSettings.CaseLoadSetting = connTemplateSetting.CaseLoadSetting;
					templateSettings.CaseSectionVar = connTemplateSetting.CaseSectionVar;
					templateSettings.NumOperations = connTemplateSetting.NumOperations;
					// Set to true on every call that supplies settings, whatever the caller's
					// object holds.
					templateSettings.UpdateParts = true;
				}

				// Here success is logged before saving, the reverse of ApplySimpleTemplate. In
				// both methods SaveConnectionData runs only if the provider call did not throw.
				wsService.ApplyTemplate(conID, conTemplateFileName, templateSettings);
				PluginLogger.LogInformation("Template was applied successfully", null);

				SaveConnectionData();

				return ResourceString.TemplateSussesfully;
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Applying of template failed", e);
				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		public string GetConnectionModelXML(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetConnectionModelXML)} start");

			Guid conID = ConverterToGuid.ToGuid(connectionId);
			// Returns the same model as GetConnectionModel, converted to an XML string by
			// CommunicationHelpers.ToXml.
			return CommunicationHelpers.ToXml(wsService.GetConnectionModel(conID));
		}

		public ConProjectInfo GetProjectInfo()
		{
			// Needs an open project; nothing is caught here.
			return wsService.GetProjectInfo();
		}

		/// <summary>
		/// Export current connection and template to template file (*.conp)
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="conTemplateFileName">The file name :xxx.conp</param>
		/// <returns></returns>
		public string ExportToTemplate(string connectionId, string conTemplateFileName)
		{
			PluginLogger.LogDebug($"{nameof(ExportToTemplate)} start");
			PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);
				// An empty or null template string means no file is written and ExportFailed is
				// returned.
				string templateString = wsService.ExportTemplate(conID);

				// No template for this connection type
				if (string.IsNullOrEmpty(templateString))
				{
					return ResourceString.ExportFailed;
				}

				// FileMode.Create overwrites any existing file of that name, and the text is
				// written as UTF-8. Closing the writer also closes the stream. The finally block
				// closes the stream even when Write throws.
				FileStream inputStream = new FileStream(conTemplateFileName, FileMode.Create, FileAccess.Write);
				StreamWriter sw = new StreamWriter(inputStream, Encoding.UTF8);
				try
				{
					sw.Write(templateString);
					sw.Close();
				}
				finally
				{
					inputStream.Close();
					inputStream.Dispose();
				}

				return ResourceString.TemplateSussesfully;
			}
			catch (Exception e)
			{
				PluginLogger.LogUnhandledException("Export to template failed", e);
				// Unlike the methods that return a fixed resource string, this one returns the
				// exception messages, so the failure text reaches the caller.
				return e.GetAllMessages(10);
			}

		}

		public string EvaluateExpression(string connectionId, string expression, string argumentsJSON)
		{
			PluginLogger.LogDebug($"{nameof(EvaluateExpression)} start");
			PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

			try
			{
				// The raw connectionId string is passed on without conversion to a Guid, and
				// expression and argumentsJSON go to the provider as given.
				string result = wsService.EvaluateExpression(connectionId, expression, argumentsJSON);
				return result;
			}
			catch (Exception e)
			{
				PluginLogger.LogUnhandledException("Export to template failed", e);
				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		public void CloseProject()
		{
			PluginLogger.LogDebug($"{nameof(CloseProject)} start");

			try
			{
				// When conModuleHiddenCalc is null, the left side is a null ModuleState? and null
				// != ModuleState.None is true. The block is therefore entered, and the
				// null-conditional CloseApp call does nothing.
				if (this.conModuleHiddenCalc?.State != ModuleState.None)
				{
					try
					{
						// Errors from closing the app are swallowed, so the provider, callback and
						// project below are still released.
						this.conModuleHiddenCalc?.CloseApp();
					}
					catch
					{
						// ignore
					}
				}

				if (this.wsService != null)
				{
					this.wsService.Destroy();

					// Clearing both references lets a later OpenProject pass its "not closed"
					// check.
					this.wsService = null;
					this.wsServiceInterface = null;

					PluginLogger.LogInformation("Connection data provider destroyed", null);
				}

				if (this.ServiceCallback != null)
				{
					this.ServiceCallback.Destroy();
					this.ServiceCallback = null;
				}

				// The project is disposed last. An error in any earlier step goes to the handler
				// below, which logs it without rethrowing, and the steps after it are skipped.
				if (this.ideaProject != null)
				{
					this.ideaProject.Dispose();
					this.ideaProject = null;
				}
			}
			catch (Exception e)
			{
				PluginLogger.LogError("Closing of project failed", e);
			}
		}

		public string DeleteAllOperations(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(DeleteAllOperations)} start");
			PluginLogger.LogTrace($"ConnectionId = {connectionId}", null);

			// This conversion is outside the try block, so an invalid id throws to the caller
			// instead of returning the failure string.
			Guid conID = ConverterToGuid.ToGuid(connectionId);

			try
			{
				wsService.DeleteAllOperations(conID);
				SaveConnectionData();

				// Success is reported as an empty string; failure returns the resource string
				// below.
				return "";
            }
			catch (Exception e)
			{
				PluginLogger.LogUnhandledException("Deleting of operations failed", e);

				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}
        #endregion IConnHiddenCheck

        #region IConnectionCalcService

		private bool LoadDataContract(string wsDataFile)
		{
			// Cleared first, so a failed read leaves null rather than the previous contract.
			dataContract = null;

			using (FileStream readStream = File.Open(wsDataFile, FileMode.Open, FileAccess.Read))
			{
				// The file is read as a DataContractSerializer XML graph of ConDataContract. A
				// missing file or unreadable content throws to the caller.
				DataContractSerializer serializer = new DataContractSerializer(typeof(ConDataContract));
				dataContract = (ConDataContract)serializer.ReadObject(readStream);
				readStream.Close();
			}

			// Returns true when the new provider produced bytes. SerializeDataContract also
			// replaces wsService, which is what makes an opened project usable by the other
			// methods.
			return SerializeDataContract(dataContract) != null;
		}

        internal byte[] SerializeDataContract(ConDataContract conDataContract)
		{
			// Replaces the current callback and provider with new instances.
			this.ServiceCallback = new ServiceCallback();
			this.wsService = new ConDataProviderService(this.ServiceCallback, null);
			this.wsServiceInterface = this.wsService;

			// The provider's init data: service name "CON", version "1.0", language "en", plus the
			// contract. ToJson serializes it for BeginInvoke.
			WsServiceInitData<ConDataContract> serviceInitData = new WsServiceInitData<ConDataContract>();
			serviceInitData.ServiceName = "CON";
			serviceInitData.ServiceVersion = "1.0";
			serviceInitData.Language = "en";
			serviceInitData.Data = conDataContract;

			byte[] result = null;
			// The callback stores EndInvoke's bytes in result, which both the log line and the
			// return value read.
			this.wsServiceInterface.BeginInvoke(serviceInitData.ToJson(), ar => result = this.wsServiceInterface.EndInvoke(ar), null);
			PluginLogger.LogInformation("serializeTask != null : " + (result != null), null);

			// The project Guid is taken from the contract's ProjectInfo, so a contract without
			// ProjectInfo fails at this line.
			this.wsService.SetProjectGuid(conDataContract.ProjectInfo.Guid);

            return result;
        }

		/// <summary>
		/// Update modified connection data
		/// </summary>
		private void SaveConnectionData()
		{
			// The application context is refreshed on every call, before the modification check.
			GetApplicationContext().Refresh();

			// Flag test: State & Modified keeps only the Modified bit. A State of Modified
			// combined with other flags passes; a state without that bit skips the push, and so
			// does a null module.
			if (conModuleHiddenCalc != null && (conModuleHiddenCalc.State & ModuleState.Modified) == ModuleState.Modified)
			{
				// The whole current contract is pushed under the provider's Guid.
				conModuleHiddenCalc.ApplyModification(wsService.Guid, wsService.ConnectionModel.GetData());
			}
		}

		protected virtual void ReleaseResources(bool disposing)
		{
			// A second Dispose call finds the flag already set and does nothing.
			if (!m_disposedValue)
			{
				// Only the disposing path closes the project; the flag is set in either case.
				if (disposing)
				{
					CloseProject();
				}

				m_disposedValue = true;
			}
		}

		public void Dispose()
		{
			ReleaseResources(true);
		}

		#endregion IConnectionCalcService

		#region Import

		public void UpdateConProjFromLORDEREL(string lorderelXmlFileName, string lorderelResXmlFileName)
		{
			PluginLogger.LogDebug($"{nameof(UpdateConProjFromLORDEREL)} start");
			PluginLogger.LogTrace($"UpdateConProjFromLORDEREL [lorderelXmlFileName = {lorderelXmlFileName}, lorderelResXmlFileName = {lorderelResXmlFileName}]", null);

			// Checked outside the try block, so a missing project throws AppError to the caller,
			// while later errors are only logged.
			if (this.wsService == null)
			{
				PluginLogger.LogWarning(ResourceString.ModelNotLoaded_Ex, null);
				throw AppError.Create(ResourceString.ModelNotLoaded_Ex);
			}

			try
			{
				// load LORDEREL
				(OpenModel lorderelOpenModelFile, OpenModelResult lorderelResOpenModelFile) = LoadLorderelResLorderel(lorderelXmlFileName, lorderelResXmlFileName);

				// if exist update connection model and connection check result
				var converter = new LORDERELToConnection();
				// This throw is inside the try block, so the handler below catches it and only
				// logs it; the caller gets no exception.
				if (this.wsService.ConnectionModel == null)
				{
					PluginLogger.LogWarning(ResourceString.NoConInProject_Ex, null);
					throw AppError.Create(ResourceString.NoConInProject_Ex);
				}

				// Existing data is merged with the imported model and results. With no data, a
				// fresh project update is built from the import alone.
				if (this.wsService.ConnectionModel.GetData() != null)
				{
					this.wsService.ConnectionModel.SetData(
						converter.GetConnectionUpdate(
							lorderelOpenModelFile, 
							lorderelResOpenModelFile, 
							this.wsService.ConnectionModel.GetData()));
				}
				else
				{
					this.wsService.ConnectionModel.SetData(
						converter.GetIdeaConProjectUpdate(
							lorderelOpenModelFile,
							lorderelResOpenModelFile,
							""));
				}
			}
			catch (Exception ex)
			{
				PluginLogger.LogError($"UpdateConProjFromLORDEREL failed [lorderelXmlFileName = {lorderelXmlFileName}, lorderelResXmlFileName = {lorderelResXmlFileName}]", ex);
			}
		}

		private (OpenModel openModelFile, OpenModelResult openModelResult) LoadLorderelResLorderel(string lorderelXmlFileName, string lorderelResXmlFileName)
		{
			OpenModel openModelFile = null;
			OpenModelResult openModelResult = null;
			// Comments and processing instructions are skipped and whitespace is kept. The reader
			// stops at the first element, whose name selects the format.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = false;
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;

			XmlReaderSettings readerSettigns = settings;

			using (FileStream readStream = File.Open(lorderelXmlFileName, FileMode.Open, FileAccess.Read))
			{
				string firstElementName = string.Empty;
				using (XmlReader reader = XmlReader.Create(readStream, readerSettigns))
				{
					// Advances to the first element node. A file with no element leaves the reader
					// without an element name, so neither branch matches and the else branch
					// throws.
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							break;
						}
					}

					firstElementName = reader.Name;
					PluginLogger.LogTrace($"DataContractSerializer lorderel file, first element [{firstElementName}]", null);

					// A root of OpenModelContainer yields both model and results from this one
					// file. A root of OpenModel yields only the model here, with the results read
					// from the second file. Any other root throws.
					if (firstElementName == "OpenModelContainer")
					{
						// A container carries both the model and its results, so lorderelResXmlFileName
						// is not read on this path.
						OpenModelContainer container = (OpenModelContainer)new CI.BasicTypes.DataContractSerializer(typeof(OpenModelContainer)).ReadObject(reader);
						openModelFile = container.GetOpenModel();
						// IsConnectionSave is cleared on every loaded model before it is returned.
						openModelFile.IsConnectionSave = false;
						openModelResult = container.GetOpenModelResult();
					}
					else if (firstElementName == "OpenModel")
					{
						openModelFile = (OpenModel)new CI.BasicTypes.DataContractSerializer(typeof(OpenModel)).ReadObject(reader);
						openModelFile.IsConnectionSave = false;

						// With a null or empty results file name the result stays null, and null
						// is what the converter receives.
						if (!string.IsNullOrEmpty(lorderelResXmlFileName))
						{
							openModelResult = Deserialize<OpenModelResult>(lorderelResXmlFileName);
						}
					}
					else
					{
						throw new NotSupportedException($"{ResourceString.UnsupportedFormat_Ex} [{reader.Name}]");
					}
				}
			}

			return (openModelFile, openModelResult);
		}

		#endregion Import

		#region Create

		public void CreateConProjFromLORDEREL(string lorderelXmlFileName, string lorderelResXmlFileName, string newIdeaConFileName)
		{
			PluginLogger.LogDebug($"{nameof(CreateConProjFromLORDEREL)} start");
			PluginLogger.LogTrace($"CreateConProjFromLORDEREL [lorderelXmlFileName = {lorderelXmlFileName}, lorderelResXmlFileName = {lorderelResXmlFileName}, newIdeaCONFileName = {newIdeaConFileName}]", null);

			try
			{
                // load LORDEREL
				(OpenModel lorderelOpenModelFile, OpenModelResult lorderelResOpenModelFile) = LoadLorderelResLorderel(lorderelXmlFileName, lorderelResXmlFileName);
				
				// create connection model and connection check result
				new LORDERELToConnection().CreateConProject(lorderelOpenModelFile, lorderelResOpenModelFile, newIdeaConFileName);
			}
			catch (Exception ex)
			{
				PluginLogger.LogError($"CreateConProjFromLORDEREL failed [lorderelXmlFileName = {lorderelXmlFileName}, lorderelResXmlFileName = {lorderelResXmlFileName}, newIdeaCONFileName = {newIdeaConFileName}]", ex);
			}
		}

		public void SetCrossSectionMaterial(int crossSectionId, int materialId)
		{
			PluginLogger.LogDebug($"{nameof(SetCrossSectionMaterial)} start");

			try
			{
				// After the material change, the loading JSON is read and written back through
				// UpdateConLoad, with Guid.Empty as the connection id. Unlike
				// SetMemberCrossSection, SaveConnectionData is not called. Errors are only logged.
				this.wsService.SetCrossSectionMaterial(crossSectionId, materialId);

				string loading = this.wsService.GetConLoads(Guid.Empty);
				this.wsService.UpdateConLoad(Guid.Empty, loading);
			}
			catch(Exception ex)
			{
				PluginLogger.LogError("Set cross section material failed", ex);
			}
		}

		public void SetMemberCrossSection(string connectionId, int memberId, int crossSectionId)
		{
			PluginLogger.LogDebug($"{nameof(SetMemberCrossSection)} start");

			try
			{
				var connId = ConverterToGuid.ToGuid(connectionId);
				// The loading JSON for this connection is read and written back in the same way,
				// and then the change is pushed to the hidden module. Errors are only logged.
				this.wsService.SetMemberCrossSection(connId, memberId, crossSectionId);
				string loading = this.wsService.GetConLoads(connId);
				this.wsService.UpdateConLoad(connId, loading);

				SaveConnectionData();
			}
			catch (Exception ex)
			{
				PluginLogger.LogError("Set member cross section failed", ex);
			}
		}

		public void OpenProject(string ideaConProject)
		{
			PluginLogger.LogDebug($"{nameof(OpenProject)} start");
			PluginLogger.LogTrace($"Project file = {ideaConProject}", null);

			try
			{
				// Precondition: the previous project must have been closed by CloseProject, which
				// sets wsService to null.
				if (this.wsService != null)
				{
					throw AppError.Create("Project not closed successfully");
				}

				if (File.Exists(ideaConProject))
				{
					PluginLogger.LogTrace($"Open IdeaCon file {ideaConProject} (exists)", null);
					// The modified flag is cleared right after loading, so the freshly read
					// project starts as unchanged.
					this.ideaProject = new IdeaProject(this.mprlManager);
					this.ideaProject.LoadFromFile(ideaConProject, null, null, false);
					this.ideaProject.SetModified(false);

					// The data is read from the <name>.wsdata that Save and SaveAsProject write
					// next to the project file.
					this.WsDataFile = ideaConProject + ".wsdata";
					// For example, "proj.ideaCon" gives "proj.ideaCon.wsdata". LoadDataContract
					// then creates wsService through SerializeDataContract.
					LoadDataContract(this.WsDataFile);
					// Recorded so that Save writes back to the opened file. SaveAsProject
					// writes to its own argument and does not set this path.
					this.CurrentProjectFilePath = ideaConProject;
				}
				else
				{
					PluginLogger.LogTrace($"Open IdeaCon file {ideaConProject} (new empty project)", null);
					this.ServiceCallback = new ServiceCallback();
					this.wsService = new ConDataProviderService(this.ServiceCallback, null);
					this.wsServiceInterface = this.wsService;
					// The provider creates an empty model for the path, and that model's
					// ProjectInfo Guid is then set back on the provider.
					this.wsService.New(ideaConProject);
					this.wsService.SetProjectGuid(this.wsService.ConnectionModel.GetData().ProjectInfo.Guid);

					this.WsDataFile = Path.Combine(this.wsService.WorkingDirectory, "Connections", "data.wsdata");
					// Records the path that Save writes to.
					this.CurrentProjectFilePath = ideaConProject;

					// The hidden module is built from the provider's working directory, a new
					// graphic model, the application context and this plugin.
					this.conModuleHiddenCalc = CreateConModuleHiddenCalc(
						this.wsService.WorkingDirectory,
						CreateGraphicModel(),
						GetApplicationContext(),
						this);
				}
			}
            catch (Exception ex)
            {
				PluginLogger.LogError("Opening of project failed", ex);
				throw;
            }
		}

		public void SaveAsProject(string newProjectFileName)
		{
			PluginLogger.LogDebug($"{nameof(SaveAsProject)} start");
			PluginLogger.LogTrace($"New project file = {newProjectFileName}", null);

			try
			{
				// Null when no project is open, which leads to the "Model not loaded" error below.
				ConDataContract conDataContract = this.wsService?.ConnectionModel?.GetData();

				if (conDataContract == null)
				{
					PluginLogger.LogWarning("Model not loaded", null);
                    throw AppError.Create("Model not loaded");
                }

				// Each save gets a fresh temp path under the application temp directory.
				string tempFilePath = CreateTempFilePath();
				VerifyData verifyData = new VerifyData();
				// The same VerifyData instance goes to both the project save and the .wsdata save.
				ConDataProviderService.Save(this.wsService.ConnectionModel.GetData(), tempFilePath, newProjectFileName, true, "Set connection data", verifyData);
				// The data file is named as the new project plus ".wsdata", the name OpenProject
				// looks for next to a project file.
				this.wsService.SaveProject(newProjectFileName + ".wsdata", verifyData);
			}
			catch (Exception ex)
			{
				PluginLogger.LogError("Saving of project failed", ex);
				throw;
			}
		}

		public void Save()
		{
			PluginLogger.LogDebug($"{nameof(Save)} start");
			// The null-conditional chain lets this log line run with no project open; the real
			// check follows below.
			PluginLogger.LogTrace("Save project " + this.wsService?.ConnectionModel?.GetData()?.ProjectInfo?.Name, null);

			try
			{
				ConDataContract conDataContract = this.wsService?.ConnectionModel?.GetData();

				if (conDataContract == null)
				{
					PluginLogger.LogWarning("Model not loaded", null);
					throw AppError.Create("Model not loaded");
				}

				// OpenProject sets this path on both of its branches; when it is null or empty,
				// Save has no target and throws.
				if (string.IsNullOrEmpty(this.CurrentProjectFilePath))
				{
					PluginLogger.LogWarning("IdeaConFilePath is not defined. : " + this.CurrentProjectFilePath, null);
					throw AppError.Create("IdeaConFilePath is not defined. : " + this.CurrentProjectFilePath);
				}

				string tempFilePath = CreateTempFilePath();
				VerifyData verifyData = new VerifyData();
				// Performs the same two-step save as SaveAsProject, aimed at the path of the
				// opened project.
				ConDataProviderService.Save(this.wsService.ConnectionModel.GetData(), tempFilePath, this.CurrentProjectFilePath, true, "Set connection data", verifyData);
				this.wsService.SaveProject(this.CurrentProjectFilePath + ".wsdata", verifyData);
			}
			catch (Exception ex)
			{
				PluginLogger.LogError("Saving of project failed", ex);
				throw;
			}
		}

		#endregion Create

		#region Get
		public List<ProjectItem> GetMaterialsInProject()
		{
			PluginLogger.LogDebug($"{nameof(GetMaterialsInProject)} start");

			// Needs an open project. Each dictionary entry becomes a ProjectItem with the key as
			// Identifier and the value's Name, and an empty dictionary gives an empty list. The
			// next two methods do the same for cross-sections and bolt assemblies.
			var dict = this.wsService.ConnectionModel.GetData().GetMaterials();

			return dict.Select(cf => { var b = new ProjectItem(); b.Identifier = cf.Key; b.Name = cf.Value.Name; return b; }).ToList();
		}

		public List<ProjectItem> GetCrossSectionsInProject()
		{
			PluginLogger.LogDebug($"{nameof(GetCrossSectionsInProject)} start");

			var dict = this.wsService.ConnectionModel.GetData().GetCrossSections();

			return dict.Select(cf => { var b = new ProjectItem(); b.Identifier = cf.Key; b.Name = cf.Value.Name; return b; }).ToList();
		}


		public List<ProjectItem> GetBoltAssembliesInProject()
		{
			PluginLogger.LogDebug($"{nameof(GetBoltAssembliesInProject)} start");
			var dict = this.wsService.ConnectionModel.GetData().GetBoltAssemblies();

			return dict.Select(cf => { var b = new ProjectItem(); b.Identifier = cf.Key; b.Name = cf.Value.Name; return b; }).ToList();
		}

		public int AddBoltAssembly(string boltAssemblyName)
		{
			PluginLogger.LogDebug($"{nameof(AddBoltAssembly)} start");
			// Errors are not caught. On success the change is pushed to the hidden module before
			// the new id is returned.
			var boltAssemblyId = this.wsService.AddBoltAssembly(boltAssemblyName);
			SaveConnectionData();

			return boltAssemblyId;
		}

		public string GetParametersJSON(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetParametersJSON)} start");
			PluginLogger.LogTrace($"ConnectionId = [{connectionId}]", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);

				string result = wsService.GetConParameters(conID);

				return result;
			}
			catch (Exception e)
			{
				// Failures are logged at trace level only and reported to the caller through the
				// returned resource string.
				PluginLogger.LogTrace($"Getting parameters failed ({e.Message})", null);
				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		public string ApplyParameters(string connectionId, string parametersJSON)
		{
			PluginLogger.LogDebug($"{nameof(ApplyParameters)} start");
			PluginLogger.LogTrace($"ConnectionId = [{connectionId}]", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);

				// After applying, the loading JSON is read and written back for the same
				// connection, and SaveConnectionData runs. The provider's result string is
				// returned.
				var result = wsService.ApplyConParameters(conID, parametersJSON);

				string loading = wsService.GetConLoads(conID);
				wsService.UpdateConLoad(conID, loading);

				SaveConnectionData();

				return result;
			}
			catch (Exception e)
			{
				PluginLogger.LogTrace($"Applying parameters failed ({e.Message})", null);

				// Unlike the getters, the failure text here includes the exception message.
				return ResourceString.UnhandledEx + e.Message;
			}

		}

		public string GetConnectionLoadingJSON(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetConnectionLoadingJSON)} start");
			PluginLogger.LogTrace($"ConnectionId = [{connectionId}]", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);

				string result = wsService.GetConLoads(conID);

				return result;
			}
			catch (Exception e)
			{
				PluginLogger.LogTrace($"Getting loading failed ({e.Message})", null);

				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		public string UpdateLoadingFromJson(string connectionId, string loadingJSON)
		{
			PluginLogger.LogDebug($"{nameof(UpdateLoadingFromJson)} start");
			PluginLogger.LogTrace($"ConnectionId = [{connectionId}]", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);
				// The provider's result string is returned after the change has been pushed to the
				// hidden module.
				string result = wsService.UpdateConLoad(conID, loadingJSON);
				SaveConnectionData();

				return result;
			}
			catch (Exception e)
			{
				PluginLogger.LogTrace($"Updating loading failed ({e.Message})", null);

				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}

		public string GetCheckResultsJSON(string connectionId)
		{
			PluginLogger.LogDebug($"{nameof(GetCheckResultsJSON)} start");
			PluginLogger.LogTrace($"ConnectionId = [{connectionId}]", null);

			try
			{
				Guid conID = ConverterToGuid.ToGuid(connectionId);
				// Returns the result JSON on success; on failure it logs at trace level and
				// returns the resource string.
				var result = wsService.GetCheckResults(conID);

				return result;
			}
			catch (Exception e)
			{
				PluginLogger.LogTrace($"Getting check results failed ({e.Message})", null);

				return ResourceString.EvaluateExpressionFailedTitleConn;
			}
		}
		#endregion Get

		#region private

		internal static string GetAppTempDir()
		{
			return SyneLin.ConnectionService.Service.ConnectionSrvSingleton.AppTempDir;
		}

		internal static string CreateTempFilePath()
		{
			// Each call yields a new name of the form AppTempDir/new-guid with no extension; the
			// file itself is not created here.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}

		#endregion private
	}
}
