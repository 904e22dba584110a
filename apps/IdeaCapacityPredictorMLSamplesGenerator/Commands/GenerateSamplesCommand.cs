/*
 * Runs one generation job end to end: it checks the input file, opens the connection project,
 * settles on a single connection, and turns that connection's load cases into calculation cases
 * keyed by case Id. Those cases go to the ML generator service together with the connection's
 * persistence object and data contract. The service returns a list of strings whose last entry is
 * the model configuration and whose earlier entries are samples. SaveSamplesToDirectoryAsync
 * writes that list out and relies on that layout. Each failure path logs a message and returns a
 * numeric exit code instead of throwing.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.DataProviderService;
using ConModeler.ConnectionPlugIn.Services;
using IdeaCapacityPredictorMLSamplesGenerator.Configuration;
using PrideZa.Common.Models;
using PrideZa.Common.Services.Progress;
using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Tools;
using SyneLin.Connections.Model;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionChecks.Service.Controls;
using PrideZa.ConnectionChecks.Extensions;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.SharedSettings;
using PrideZa.Communication.Protocol;
using ConModeler.Misc;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.MprlSimple;
using SyneLin.WsLibCssService.Threads;
using SyneLin.MprlManager;
using SyneLin.WsLibCssService.SimulationCrossSections;
using SyneLin.MprlModel.StorageManager;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using SyneLin.WsLibCssService.ConFem;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.Services;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.MprlUserElements;
using PrideZa.ConnectionJointChecks.CheckProvider;
using PrideZa.Public;
using PrideZa.ConnectionChecks.CheckProvider;
using SyneLin.WsLibCssService.FEM.Mesh;
using PrideZa.WindowsTools;
using System.Collections;

namespace IdeaCapacityPredictorMLSamplesGenerator.Commands
{
    /// <summary>
    /// All dependencies arrive through the constructor and are only read afterwards; the options
    /// decide the input, output, count and connection for each run.
    /// </summary>
    public class GenerateSamplesCommand
    {
        private readonly IIdeaLogger logger;
        private readonly IProgressReporter progress;
        /// <summary>
        /// Read for the input path, output directory, variant count and optional connection Id;
        /// both ExecuteAsync and SaveSamplesToDirectoryAsync use its OutputDirectory.
        /// </summary>
        private readonly GeneratorOptions options;
        private readonly IMlProjectGeneratorService mlGeneratorService;
        private readonly ISharedSettingsProvider sharedSettingsProvider;
        private readonly ISettings<GeneralSettings> generalSettings;

        public GenerateSamplesCommand(
            IIdeaLogger logger,
            IProgressReporter progress,
            GeneratorOptions options,
            IMlProjectGeneratorService mlGeneratorService,
            ISharedSettingsProvider sharedSettingsProvider,
            ISettings<GeneralSettings> generalSettings)
        {
            this.logger = logger;
            this.progress = progress;
            this.options = options;
            this.mlGeneratorService = mlGeneratorService;
            this.sharedSettingsProvider = sharedSettingsProvider;
            this.generalSettings = generalSettings;
        }

        /// <summary>
        /// Returns 0 on success or cancellation and 1 when several connections exist and none was
        /// chosen. Returns 2 when the input file is missing, 3 when no usable connection or
        /// connection data is found, 4 when no sample came back, and 5 for any other exception,
        /// including one from a duplicate load case Id.
        /// </summary>
        public async Task<int> ExecuteAsync(CancellationToken cancellationToken = default)
        {
            logger.LogInformation("DEBUG: GenerateSamplesCommand.ExecuteAsync started");
            
            try
            {
                logger.LogInformation("ML Samples Generator started");
                logger.LogInformation($"Input file: {options.InputFile}");
                logger.LogInformation($"Output directory: {options.OutputDirectory}");
                logger.LogInformation($"Variants count: {options.VariantsCount}");
                if (options.ConnectionId.HasValue)
                {
                    logger.LogInformation($"Connection ID: {options.ConnectionId.Value}");
                }
                else
                {
                    logger.LogInformation("Connection ID: Not specified (will use single connection from project)");
                }

                logger.LogInformation($"Input: {options.InputFile}");
                logger.LogInformation($"Output: {options.OutputDirectory}");
                logger.LogInformation($"Variants: {options.VariantsCount}");

                // Checked before anything is created, so a bad path leaves no output directory
                // behind.
                if (!File.Exists(options.InputFile))
                {
                    logger.LogError($"Input file not found: {options.InputFile}");
                    return 2;
                }

                // CreateDirectory does nothing if the folder already exists, so earlier files
                // there stay and same-named samples are overwritten.
                Directory.CreateDirectory(options.OutputDirectory);

                progress.Report(new ProgressChangeItem
                {
                    Message = "Loading connection project",
                    IsIndeterminate = true
                });

                // Runs before the service instance below is created and before OpenFileAsync,
                // keeping that order.
                ConnectionCheckService.Initialize();

                // Load the project
                using (ConnectionCheckService connectionCheckService = new ConnectionCheckService(
                           new PluginLogger(logger), 
                           sharedSettingsProvider, 
                           generalSettings))
                {
                    await connectionCheckService.OpenFileAsync(options.InputFile);

                    Guid connectionId;
                    // An explicit Id is taken as given and is checked only by the GetConnection
                    // lookup below, which yields exit code 3 when nothing matches.
                    if (options.ConnectionId.HasValue)
                    {
                        connectionId = options.ConnectionId.Value;
                        logger.LogInformation($"Using specified connection ID: {connectionId}");
                    }
                    else
                    {
                        // Without an Id exactly one connection must exist: none gives 3, while
                        // more than one lists every Id and gives 1 so the caller can rerun with
                        // --connection-id.
                        var connections = connectionCheckService.ConnectionProject.GetAllConnections().ToList();
                        if (connections == null || connections.Count == 0)
                        {
                            logger.LogError("Project contains no connections");
                            return 3;
                        }
                        else if (connections.Count > 1)
                        {
                            logger.LogError($"Project contains {connections.Count} connections. Please specify --connection-id to select one.");
                            logger.LogInformation("Available connections:");
                            foreach (var c in connections)
                            {
                                var persistentData = c.GetPersitentData();
                                logger.LogInformation($"  - ID: {persistentData.ConnectionID}");
                            }
                            return 1;
                        }
                        else
                        {
                            // connections.Count == 1
                            connectionId = connections[0].GetPersitentData().ConnectionID;
                            logger.LogInformation($"Using single connection from project: {connectionId}");
                        }
                    }
                    var connection = connectionCheckService.GetConnection(connectionId);
                    if (connection == null)
                    {
                        logger.LogError($"Connection with ID {connectionId} not found in project");
                        return 3;
                    }

                    logger.LogInformation("Found connection");
                    IConnItemPersitence connData = connection.GetPersitentData();
                    if (connData == null)
                    {
                        logger.LogError("Failed to get connection persistence data");
                        return 3;
                    }

                    //Init MPRL
                    SyneLin.MPRL.IMprlManager mprlDatabase = new SyneLin.MprlManager.MprlManager(StorageType.Sql);
                    var calc = new CssFactory(connData.MaterialFactory, null, mprlDatabase);
                    if (connData is ConnItemPersitence narrow)
                    {
                        narrow.CssFactory = calc;
                    }

                    var conData = connData.DataWs;
                    if (conData == null)
                    {
                        logger.LogError("Failed to get connection data contract");
                        return 3;
                    }

                    // Build a new Calculation cases dictionary
                    Dictionary<int, ConnectionCalcCase> calcCases = new Dictionary<int, ConnectionCalcCase>();
                    if (conData.Loads != null)
                    {
                        foreach (var _case in conData.Loads)
                        {
                            var cmCase = _case.Value.ToCM(connection.GetModel().ConnectionModel, conData.Forces);
                            calcCases.Add(_case.Value.Id, cmCase);
                        }
                    }
                        

                    // Switches progress to determinate with VariantsCount as the total; the same
                    // reporter is handed to the generator below.
                    progress.Report(new ProgressChangeItem
                    {
                        Message = "Starting sample generation",
                        CurrentItem = 0,
                        TotalItems = options.VariantsCount,
                        IsIndeterminate = false
                    });

                    var results = await mlGeneratorService.GenerateValidRandomParametersSetsAsync(
                        connData,
                        conData,
                        connectionId,
                        calcCases,
                        options.VariantsCount,
                        this.progress,
                        cancellationToken);

                    // The last list entry is the model configuration, so a list of one entry or
                    // none holds no sample; for example, four entries mean three samples.
                    if (results == null || results.Count <= 1)
                    {
                        logger.LogWarning("No valid samples were generated");
                        return 4;
                    }

                    logger.LogInformation($"Generated {results.Count-1} valid samples");

                    await SaveSamplesToDirectoryAsync(results);

                    logger.LogInformation("ML Samples Generator completed successfully");
                    return 0;
                }


            }
            catch (OperationCanceledException)
            {
                logger.LogInformation("Generation cancelled by user");
                return 0;
            }
            catch (Exception ex)
            {
                logger.LogError("Generation failed with unexpected error", ex);
                return 5;
            }
        }

        /// <summary>
        /// Expects at least two entries, which ExecuteAsync ensures: indexes 0 to Count-2 become
        /// sample files and the final entry becomes ModelConfig.yaml.
        /// </summary>
        private async Task SaveSamplesToDirectoryAsync(IList<string> results)
        {
            for(int i=0; i < results.Count-1; ++i)
            {
                // Index i is written as i+1 padded to at least four digits, so i=0 gives
                // sample_0001.yaml and i=41 gives sample_0042.yaml; past 9999 the name simply
                // grows wider.
                var filePath = Path.Combine(options.OutputDirectory, $"sample_{i + 1:D4}.yaml");
                // Each write is awaited before i advances, so the lambda reads the index of its
                // own iteration.
                await Task.Run(() => File.WriteAllText(filePath, results[i]));
            }

            var configPath = Path.Combine(options.OutputDirectory, $"ModelConfig.yaml");
            await Task.Run(() => File.WriteAllText(configPath, results[results.Count - 1]));

            logger.LogInformation($"Saved {results.Count - 1} samples to {options.OutputDirectory}");
        }

        /// <summary>
        /// ExecuteAsync returns plain integers whose values match these members. 1 is also used
        /// when several connections exist, and 3 also covers an empty project and missing
        /// connection data.
        /// </summary>
        public enum ExitCode
        {
            Success = 0,
            InvalidArguments = 1,
            ProjectLoadFailed = 2,
            ConnectionNotFound = 3,
            GenerationFailed = 4,
            InternalError = 5
        }
    }
}
