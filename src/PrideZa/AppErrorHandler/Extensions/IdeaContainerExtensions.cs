/*
 * Copies the error-handling services from a source into an IIdeaContainer as fixed instances. The
 * source can be the provider returned by ErrorHandlerFactory, a service collection, or another
 * container. The parameterless and collection overloads both end in the IServiceProvider overload.
 * Each service is resolved once, at registration, and the container keeps that exact object, so
 * later changes in the source do not reach it. GetAndCheckService does no checking: whatever the
 * source returns, including null for an unregistered type from GetService, goes to
 * RegisterInstance unchanged.
 */
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.ProcessMonitoring;
using PrideZa.AppErrorHandler.Services;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.IoC;
using PrideZa.SupportCenterConnector;

using Microsoft.Extensions.DependencyInjection;

using Prism.Ioc;

using System;

namespace PrideZa.AppErrorHandler.Extensions;

/// <summary>
/// Extensions for <see cref="IIdeaContainer"/>.
/// </summary>
public static class IdeaContainerExtensions
{
    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IIdeaContainer container)
    {
        // Whatever provider the factory returns is the only source here; nothing is built or
        // disposed in this method.
        RegisterErrorHandlingInstances(container, ErrorHandlerFactory.GetServiceProvider());
    }

    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IIdeaContainer container, IServiceCollection serviceCollection)
    {
        // Each call builds a new root provider, so singletons resolved from it are new objects and
        // are not shared with any other provider built from the same collection.
        var serviceProvider = serviceCollection.BuildServiceProvider();
        RegisterErrorHandlingInstances(container, serviceProvider);
    }

    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IIdeaContainer container, IServiceProvider serviceProvider)
    {
        // These four session, user and environment services are resolved first. The Prism registry
        // overload does not copy them.
        container.RegisterInstance(GetAndCheckService<ISessionFileStore>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<ISessionIdProvider>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<IIdeaCurrentUserInformationGetter>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<IIdeaEnvironmentTypeProvider>(serviceProvider));

        // The remaining services are resolved in this order, ending with IErrorHandler. Any of
        // them may already depend on the services above inside the source.
        container.RegisterInstance(GetAndCheckService<IErrorHandlerMessageBoxService>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<IWindowsMessageBoxWrapper>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<ISeveritySelector>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<ISupportCenterUrlProvider>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(serviceProvider));
        container.RegisterInstance(GetAndCheckService<IErrorHandler>(serviceProvider));
    }

    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IIdeaContainer container, IIdeaContainer containerToResolveInstances)
    {
        // Same list as the provider overload, but each service comes from the other container's
        // Resolve instead of GetService.
        container.RegisterInstance(GetAndCheckService<ISessionFileStore>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<ISessionIdProvider>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<IIdeaCurrentUserInformationGetter>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<IIdeaEnvironmentTypeProvider>(containerToResolveInstances));

        container.RegisterInstance(GetAndCheckService<IErrorHandlerMessageBoxService>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<IWindowsMessageBoxWrapper>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<ISeveritySelector>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<ISupportCenterUrlProvider>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(containerToResolveInstances));
        container.RegisterInstance(GetAndCheckService<IErrorHandler>(containerToResolveInstances));
    }

    /// <summary>
    /// Register all instances for error handling.
    /// </summary>
    public static void RegisterErrorHandlingInstances(this IIdeaContainer container, IIdeaContainer containerToResolveInstances, Func<InstanceLifetimeManager> instanceLifetimeManagerFactory)
    {
        // The factory is invoked once per registration, so each of the eleven registrations gets
        // its own lifetime manager object rather than a shared one.
        container.RegisterInstance(GetAndCheckService<ISessionFileStore>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<ISessionIdProvider>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<IIdeaCurrentUserInformationGetter>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<IIdeaEnvironmentTypeProvider>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());

        container.RegisterInstance(GetAndCheckService<IErrorHandlerMessageBoxService>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<IWindowsMessageBoxWrapper>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<ISeveritySelector>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<ISupportCenterUrlProvider>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<ICloudTroubleshootingApiService>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
        container.RegisterInstance(GetAndCheckService<IErrorHandler>(containerToResolveInstances), instanceLifetimeManagerFactory.Invoke());
    }

    /// <summary>
    /// Get service from service provider.
    /// </summary>
    public static T? GetAndCheckService<T>(IServiceProvider serviceProvider)
    {
        // GetService<T> returns the default value (null for these interfaces) when T is not
        // registered, and the method returns that as is.
        return serviceProvider.GetService<T>();
    }

    /// <summary>
    /// Picked by overload resolution whenever the argument's static type is IIdeaContainer. What
    /// Resolve does for an unregistered type depends on the container.
    /// </summary>
    private static T? GetAndCheckService<T>(IIdeaContainer container)
    {
        return container.Resolve<T>();
    }
}
