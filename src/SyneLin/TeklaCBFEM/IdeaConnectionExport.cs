/*
 * Runs a Tekla export command from its argument array. The private entry either opens a settings
 * JSON file through a started process or calls ExportModel. ExportModel reserves a license seat
 * and scans the arguments into flags. It then picks one export strategy from the factory and runs
 * it. Import, update-check and settings arguments finish inside the scan instead. Whenever a seat
 * is held, the finally block releases it, including on early returns.
 */
using System;
using System.Diagnostics;
using GALVENO.UI.Common.Dialogs;
using System.Text;
using System.Threading.Tasks;
using Sentry;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using System.IO;
using SyneLin.TeklaLink;
using CI;
using System.Windows;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using CountryCode = SyneLin.OpenModel.CountryCode;
using SyneLin.OpenModel.Connection;
using System.Security.Authentication;
using System.Diagnostics.CodeAnalysis;
using PrideZa.Conversion.Service;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.TeklaStructuresPlugin;

namespace SyneLin.TeklaCBFEM
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class IdeaConnectionExport
	{
		/// <summary>
		/// Used only by the import-project branch, which converts an opened connection model for
		/// TeklaStructures with the ECEN country code.
		/// </summary>
		private readonly IConversionService _conversionService;
		public static bool ResourcesInitialized = false;
		/// <summary>
		/// Set during ExportModel and disposed and cleared in its finally block, so the next call
		/// does not start with the previous reservation.
		/// </summary>
		private ISeatReservation _seatReservation;
		private readonly IIdeaLogger _logger = IdeaLoggerFactory.Create("TeklaCBFEM.IdeaConnectionExport", default(LoggerCreationOptions));

		public IdeaConnectionExport(IConversionService conversionService)
		{
			_conversionService = conversionService;
		}
		
		/// <summary>
		/// Exceptions from ExportModel, including the ones it rethrows, are logged and shown here
		/// and go no further, so the caller never sees a failure from this method.
		/// </summary>
		private void ConnectionExportModifiedSelection(string[] confParams)
		{
			_logger.LogIntoSink("ConnectionExportModifiedSelection entered");
			// Only the first element is checked; a null or empty array skips this branch and goes
			// to ExportModel.
			if ((confParams != null) && (confParams.Length > 0) && string.Equals(value1: confParams[0], value2: Constants.TeklaPrideZaExportModifiedArgs, comparisonType: StringComparison.InvariantCultureIgnoreCase))
			{
				_logger.LogIntoSink("Modified export");

				// If the user-level variable is unset, concatenating null yields just
				// "/appsettings.Tekla.json".
				var appSettingsPath = Environment.GetEnvironmentVariable("LORDEREL_SyneLinTekla", EnvironmentVariableTarget.User) + "/appsettings.Tekla.json";
				if (File.Exists(path: appSettingsPath))
				{
					// Disposing the Process object only releases its handle; the started program
					// keeps running.
					using (var process = new Process())
					{
						var startInfo = new ProcessStartInfo(fileName: appSettingsPath);
						process.StartInfo = startInfo;
						process.Start();
					}
				}
				else
				{
					MessageBox.Show(messageBoxText: "Cannot start " + appSettingsPath);
				}

				_logger.LogIntoSink("ConnectionExportModifiedSelection left");

				return;
			}

			try
			{
			   _logger.LogIntoSink("trying");

			   this.ExportModel(confParams);
			   _logger.LogIntoSink("ConnectionExportModifiedSelection finished!");

			}
			catch (Exception ex)
			{
				SentryId? sentryId1 = _logger.LogError("Connection Check Failed", ex);
				MessageBox.Show(messageBoxText: ex.Message);
				string value = SentrySdk.LastEventId.ToString();
			}

			_logger.LogIntoSink("ConnectionExportModifiedSelection left");
		}

		/// <summary>
		/// Arguments act as flags, and the flags decide which export strategy runs after the scan.
		/// The seat is requested before any argument is read, so even the early-return branches
		/// reserve and then release one.
		/// </summary>
		internal void ExportModel(string[] confParams)
		{
			_logger.LogIntoSink("ExportModel entered");

			Trace.TraceInformation(message: "Setting IsManualUpdate");

			try
			{
				var seatReservationService = LicenseObjectFactory.CreateInstance<ISeatReservationService>();
				// Running the async request on the thread pool and waiting keeps the reservation
				// in place before parsing, without resuming on the calling thread's context.
				Task.Run(async () => _seatReservation = await seatReservationService.RequestReservationAsync()).Wait();

				_logger.LogIntoSink($"Create arguments! {DateTime.Now}");

				bool exportToFile = false;
				bool silentSetup = false;
				bool exportModified = false;
				bool exportEndpoints = false;
				string exportFileName = string.Empty;
				int exportMode = 0;

				_logger.LogIntoSink("Parsing arguments");

				ExportStrategy exportStrategy = null;

				// Later arguments override earlier mode values: with the welds argument followed
				// by the modified argument, exportMode ends as 2.
				for (int i = 0; i < confParams.Length; ++i)
				{
					if (string.Equals(confParams[i], Constants.TeklaPrideZaExportEndpointsArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						exportEndpoints = true;
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportWeldsArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						exportMode = 1;
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportModifiedBetweenPhaseArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						exportModified = true;
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportModifiedArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						exportMode = 2;
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportFileArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						exportToFile = true;
						// The following element is taken as the file name but is still visited by
						// the loop, where it matches no flag unless it equals one.
						exportFileName = confParams[i + 1];
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaSilentSetupArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						silentSetup = true;
						// Shares exportFileName with the file argument, so when both appear the
						// later value wins.
						exportFileName = confParams[i + 1];
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportOnlyOneArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaImportProjectArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						Trace.WriteLine("Import of connection project", "TeklaCBFEM");
						var exportClient = new PrideZaExportClient();
						string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Constants.SyneLinTempDirName, Constants.WsTempDirName);
						// The temp storage and the singleton settings are set before ConnectionSrv
						// is created.
						MprlManager.Initialize(tempDir, IdeaApplication.Current, SyneLin.MprlModel.StorageManager.StorageType.Local, false);
						ConnectionSrvSingleton.AppTempDir = tempDir;
						ConnectionSrvSingleton.IsSelfHosted = true;

						string projectFileName = FileFolderDialogHelper.GetOpenFileName(FileFolderDialogHelper.IdeaConFilter, Directory.GetCurrentDirectory());
						if (string.IsNullOrEmpty(projectFileName))
						{
							bool prompted = Operation.DisplayPrompt("No file selected");
							_logger.LogIntoSink("ExportModel left, no file selected");
							return;
						}

						using (var connectionService = new ConnectionSrv())
						{
							connectionService.OpenIdeaConProjectFile(projectFileName, 0);
							OpenModelContainer container = connectionService.GetOpenModelContainer(Guid.Empty);
							_conversionService.Convert(container.OpenModel, "TeklaStructures", CountryCode.ECEN);
							// The converted model replaces the opened one and is imported only
							// when conversion produced a model.
							container.OpenModel = _conversionService.ConvertedModel;
							if (container.OpenModel != null)
							{
								exportClient.ImportOpenModel(container.OpenModel);
							}

							// Returning inside the using disposes the service, and the finally
							// block still releases the seat.
							return;
						}
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaCheckUpdateArg,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						Task updateTask = UpdateChecker.Instance.CheckForUpdateAsync();
						// The null-conditional call waits only when the checker returned a task.
						updateTask?.Wait();
						_logger.LogIntoSink("ExportModel left");
						return;
					}
					else if (string.Equals(confParams[i], Constants.TeklaPrideZaExportModifiedArgs,
						comparisonType: StringComparison.InvariantCultureIgnoreCase))
					{
						var appSettingsPath = Environment.GetEnvironmentVariable("LORDEREL_SyneLinTekla", EnvironmentVariableTarget.User) + "/appsettings.Tekla.json";
						if (File.Exists(path: appSettingsPath))
						{
							using (var process = new Process())
							{
								var startInfo = new ProcessStartInfo(fileName: appSettingsPath);
								process.StartInfo = startInfo;
								bool started = process.Start();
							}
						}
						else
						{
							MessageBox.Show(messageBoxText: "Cannot start " + appSettingsPath);
						}

						_logger.LogIntoSink("ExportModel left");
						return;
					}
				}

				// Priority is modified export, then file export, then silent setup, then the
				// current selection, so the modified argument wins over the file argument.
				if (exportModified)
				{
					exportStrategy = ExportStrategyFactory.CreateModifiedExportStrategy(exportMode);
				}
				else if (exportToFile)
				{
					exportStrategy = ExportStrategyFactory.CreateCompleteExportStrategy(exportFileName);
				}
				else if (silentSetup)
				{
					exportStrategy = ExportStrategyFactory.CreateSetExportStrategy(exportFileName);
				}
				else
				{
					// Uses the live Tekla selection with exportMode 0 by default, 1 after the
					// welds argument or 2 after the modified argument.
					exportStrategy = ExportStrategyFactory.CreateSelectedObjectsExportStrategy(TeklaModelHelper.GetSelectedObjects(),
						exportMode, exportEndpoints);
				}
				
				if (exportStrategy != null)
				{
					exportStrategy.Run();
				}
			}
			catch (ApplicationException ex)
			{
				SentryId? sentryId2 = _logger.LogError("Connection Check Failed", ex);
				// The message box shows the inner exception's message when one exists, while the
				// Tekla prompt shows the outer message.
				MessageBox.Show((ex.InnerException != null ? ex.InnerException : ex).Message);
				bool prompted = Operation.DisplayPrompt(ex.Message);
			}
			catch (AuthenticationException ex)
			{
				_logger.LogError("Connection Check Failed", ex);
				MessageBox.Show(ex.Message);
				bool prompted = Operation.DisplayPrompt(ex.Message);
			}
			catch (Exception ex)
			{
				SentryId? sentryId2 = _logger.LogError("Connection Check Failed", ex);
				// The converted exception only supplies the displayed message; the bare throw
				// rethrows the original with its stack trace.
				var exNew = ExceptionHelper.GetApplicationException(ex);
				MessageBox.Show(exNew.Message);
				Operation.DisplayPrompt(exNew.Message);
				throw;
			}
			finally
			{
				// Runs on every exit from the try block, clearing the field so a later call does
				// not see this reservation.
				if (_seatReservation != null)
				{
					_seatReservation.Dispose();
					_seatReservation = null;
				}
			}

			// Reached only when the scan did not return and no exception was rethrown.
			_logger.LogIntoSink("ExportModel left");
		}
	}
}
