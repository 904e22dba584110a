/*
 * Adds the shared-settings services to a dependency-injection container, each as a transient
 * registration. RegisterSharedSettings wires settings, key building and value conversion for one
 * root type. RegisterWindowsUserProvider wires file and stream wrappers, a JSON serializer
 * service, and WindowsUserProvider as both the read and the write provider.
 */
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.SharedSettings.Extensions;

public static class SettingsServiceCollectionExtensions
{
    public static IServiceCollection RegisterSharedSettings<TRoot>(this IServiceCollection serviceCollection)
        where TRoot : IRoot, new()
    {
        // Settings
        return serviceCollection
            .AddTransient<IConvertersProvider, ConvertersProvider>()
            .AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
            .AddTransient<IKeyBuilder<TRoot>, KeyBuilder<TRoot>>()
            .AddTransient<ISettings<TRoot>, Settings<TRoot>>();
    }

    public static IServiceCollection RegisterWindowsUserProvider(this IServiceCollection serviceCollection)
    {
        // The read and write provider registrations are separate transients, so each resolution
        // gets its own WindowsUserProvider instance.
        return serviceCollection
            .AddTransient<IFileWrapper, FileWrapper>()
            .AddTransient<IStreamReaderWrapper, StreamReaderWrapper>()
            .AddTransient<IStreamWriterWrapper, StreamWriterWrapper>()
            .AddTransient<ISerializerService, JsonSerializerService>()
            .AddTransient<IReadOnlyProvider, WindowsUserProvider>()
            .AddTransient<IWriteOnlyProvider, WindowsUserProvider>();
    }
}
