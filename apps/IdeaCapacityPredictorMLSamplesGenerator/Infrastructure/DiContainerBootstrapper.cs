/*
 * Builds the dependency injection container for the sample generator. The command's six
 * constructor arguments (logger, progress reporter, options, ML generator service, shared settings
 * provider and general settings) all come from the registrations below. Every service except the
 * command is a singleton, so one provider shares a single instance of each among all commands it
 * creates.
 */
using ConModeler.ConnectionPlugIn.Services;
using ConModeler.DataProviderService;

using CI.K2Solver;
using GALVENO.StructModel.Libraries.CrossSection;

using IdeaCapacityPredictorMLSamplesGenerator.Commands;
using IdeaCapacityPredictorMLSamplesGenerator.Configuration;

using SyneLin.MPRL;
using SyneLin.MPRL.CircularFlanges;
using SyneLin.MprlManager;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.MprlSimple;
using SyneLin.WsLibCssService.ConFem;
using SyneLin.WsLibCssService.Threads;

using PrideZa.Api.PluginsAdapter;
using PrideZa.Common.Models;
using PrideZa.Common.Services.Logging.Plugins;
using PrideZa.Common.Services.Progress;
using PrideZa.Communication.Abstractions.API;
using PrideZa.Communication.Abstractions.Protocol;
using PrideZa.ConnectionChecks.CheckProvider;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Tools;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Tools.FunctionEvaluators;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.MprlUserElements;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.Services;
using PrideZa.ConnectionChecks.Extensions;
using PrideZa.ConnectionChecks.Service;
using PrideZa.Connections.Wpf;
using PrideZa.ConnectionsLib.Preprocessor;
using PrideZa.ConnectionsLib.WsClasses;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Appenders;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Licence;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.Plugin.Utils;
using PrideZa.Public;
using PrideZa.ReportTools.Factories;
using PrideZa.ReportTools.Providers;
using PrideZa.ReportTools.Services;
using PrideZa.SharedSettings.IdeaAppSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Providers;
using PrideZa.WindowsTools;
using PrideZa.WindowsTools.Tools;

using Microsoft.Extensions.DependencyInjection;

using System.IO.Abstractions;

namespace IdeaCapacityPredictorMLSamplesGenerator.Infrastructure
{
    /// <summary>
    /// Creates the dependency injection container that provides the services the command needs.
    /// </summary>
    public static class DiContainerBootstrapper
    {
        /// <summary>
        /// Each call builds a new, independent provider. The caller owns it and must dispose it,
        /// which also disposes the disposable singletons it created.
        /// </summary>
        public static ServiceProvider BuildServiceProvider(GeneratorOptions options)
        {
            var services = new ServiceCollection();
            // The logger is created once, here, and registered under the return type of Create, so
            // every resolution of that type gets this same object.
            services.AddSingleton(IdeaLoggerFactory.Create<GenerateSamplesCommand>());
            services.AddSingleton<IProgressReporter, ProgressReporter>();
            // The caller's options object is registered as it is, so any later change to it is
            // seen by every service that received it.
            services.AddSingleton(options);
            services.AddSingleton<IMlProjectGeneratorService, MlProjectGeneratorService>();
            services.AddSingleton<ISharedSettingsProvider, SharedSettingsProvider>();
            // The command needs ISettings<GeneralSettings>, and no other line here registers it,
            // so removing this call makes resolving the command fail.
            services.RegisterSharedSettings<GeneralSettings>();
            // Transient, so each resolution gives a new command, while the services it receives
            // stay shared.
            services.AddTransient<GenerateSamplesCommand>();
            // Each call builds its own provider, so singletons are not shared between providers
            // built from separate calls.
            return services.BuildServiceProvider();
        }
    }
}
