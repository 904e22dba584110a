/*
 * Starts automation connections from application configuration. When a gRPC control port is set,
 * it starts the gRPC communicator on that port with the automation client id. When a client id is
 * set, it runs the common automation interface for that id. Neither task is awaited; continuations
 * log the outcome. If the automation interface fails, an event is also published on the UI
 * dispatcher.
 */
using PrideZa.Diagnostics;
using PrideZa.Plugin.Grpc;
using Prism.Ioc;
using System;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.Communication
{
	/// <summary>
	/// GrpcClientInitializer
	/// </summary>
	public class GrpcClientInitializer : IGrpcClientInitializer
	{
		private readonly PrideZa.AppAutomation.IApplicationConfig appConfig;
		private readonly IContainerProvider containerProvider;
		private readonly IEventAggregatorWrapper eventAggregatorWrapper;
		private readonly IIdeaLogger ideaLogger;

		public GrpcClientInitializer(
			PrideZa.AppAutomation.IApplicationConfig appConfig,
			IContainerProvider containerProvider,
			IEventAggregatorWrapper eventAggregatorWrapper)
		{
			this.appConfig = appConfig;
			this.containerProvider = containerProvider;
			this.eventAggregatorWrapper = eventAggregatorWrapper;
			ideaLogger = IdeaDiagnostics.GetLogger("prideza.communication");
		}

		/// <summary>
		/// StartAutomationService
		/// </summary>
		public void StartAutomationService()
		{
			// An empty or null port skips gRPC entirely; a non-numeric port makes int.Parse throw
			// synchronously out of StartAutomationService.
			if (!string.IsNullOrEmpty(appConfig.GrpcControlPort))
			{
				containerProvider.Resolve<IGrpcCommunicator>()
					.StartAsync(appConfig.AutomationClientId, int.Parse(appConfig.GrpcControlPort))
					.ContinueWith(t =>
					{
						// ContinueWith runs on both success and failure, so the exception is
						// checked here to choose between a warning and a debug entry.
						if (t.Exception != null)
						{
							ideaLogger.LogWarning("gRPC task failed", t.Exception);
						}
						else
						{
							ideaLogger.LogDebug("gRPC is finished");
						}
					}); // don't wait, it is supposed that grpc running
			}
			// This check is independent of the port, so the automation interface still runs when
			// no gRPC port is configured.
			if (!string.IsNullOrEmpty(appConfig.AutomationClientId))
			{
				ideaLogger.LogDebug("OnInitialized clientId = " + appConfig.AutomationClientId);
				containerProvider.Resolve<IGrpcCommunicationCommonInterface>().RunAsync(appConfig.AutomationClientId).ContinueWith(t =>
				{
					if (t.Exception != null)
					{
						ideaLogger.LogError("ERROR - Can not host automation", t.Exception);
						// The continuation may run off the UI thread, so publishing is posted to
						// Application.Current.Dispatcher at Normal priority.
						PrideZa.AppErrorHandler.BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging(Application.Current.Dispatcher, "Setting of BIM automation error status", () => eventAggregatorWrapper.GetAndPublish(), DispatcherPriority.Normal);
					}
				});
			}
		}
	}
}
