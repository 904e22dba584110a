/*
 * Registers the error-handling services in a Prism registry as fixed instances. It builds a
 * provider from the given collection and resolves each service through the public
 * IdeaContainerExtensions.GetAndCheckService, so a missing service arrives as null. Unlike the
 * IIdeaContainer overloads, it copies only the message box, troubleshooting, severity,
 * support-center and error handler services, not the session, user or environment ones.
 */
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.SupportCenterConnector;

using Microsoft.Extensions.DependencyInjection;

using Prism.Ioc;

namespace PrideZa.AppErrorHandler.Extensions;

/// <summary>
/// <see cref="IContainerRegistry"/> extensions.
/// </summary>
public static class PrismContainerRegistryExtensions
{
    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IContainerRegistry containerRegistry, IServiceCollection serviceCollection)
    {
        // Builds a new root provider on each call, so singletons resolved here are separate from
        // those of any other provider built from the same collection.
        var serviceProvider = serviceCollection.BuildServiceProvider();
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<IErrorHandlerMessageBoxService>(serviceProvider));
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<ICloudTroubleshootingApiService>(serviceProvider));
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<IWindowsMessageBoxWrapper>(serviceProvider));
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<ISeveritySelector>(serviceProvider));
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<ISupportCenterUrlProvider>(serviceProvider));
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<ICloudTroubleshootingApiService>(serviceProvider));
        // The error handler is resolved last, after the services it may use have been placed in
        // the registry.
        containerRegistry.RegisterInstance(IdeaContainerExtensions.GetAndCheckService<IErrorHandler>(serviceProvider));
    }
}
