/*
 * Registers the shared settings services with a dependency injection container through two
 * extension methods. Both build the same graph of settings stores, key builders, value-tree
 * converter, JSON file provider, property grid, form and view models. RegisterSharedSettings lets
 * the container construct SharedSettingsViewModel itself, while RegisterProjectSettings builds it
 * through a factory that passes fixed code, subcode and application values. Both return the
 * collection so further registrations can be chained.
 */
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Creator;
using PrideZa.PropertyGrid.Mutators;
using PrideZa.PropertyGrid.Presentation;
using PrideZa.PropertyGrid.Resources;
using PrideZa.SharedSettings.Converters;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Providers;
using PrideZa.SharedSettings.UI.ViewModels;
using PrideZa.SharedSettings.UI.Views;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PrideZa.SharedSettings.UI.Services
{
    public static class SharedSettingsFactory
    {
        /// <summary>
        /// Calling this and RegisterProjectSettings on the same collection registers each shared
        /// service twice; when a single instance is resolved, the container then uses the later
        /// registration.
        /// </summary>
        public static IServiceCollection RegisterSharedSettings(this IServiceCollection serviceCollection)
        {
            // Every entry is transient, so each resolution creates new objects, including a new
            // provider list and a freshly built property grid.
            return serviceCollection
                .AddTransient<ISettings<EUData>, Settings<EUData>>()
                .AddTransient<ISettings<Language>, Settings<Language>>()
                .AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
                .AddTransient<IEnumerable<IReadOnlyProvider>>(_ =>
                {
                    // The list holds one FileProvider that reads test.json in the executing
                    // assembly's directory, or in the current directory when GetDirectoryName
                    // yields null. Its wrappers and serializer are created here with new, so the
                    // IFileWrapper and related registrations below do not reach it.
                    var providers = new List<IReadOnlyProvider>
                    {
                        new FileProvider(
                            Path.Combine(
                                Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location) ?? ".","test.json"),
                            new FileWrapper(),
                            new StreamReaderWrapper(),
                            new StreamWriterWrapper(),
                            new JsonSerializerService(
                                new ConvertersProvider(
                                    new JsonConverter[] { new ColorConverter() })))
                    };

                    return providers;
                })

                .AddTransient<IStreamWriterWrapper, StreamWriterWrapper>()
                .AddTransient<IConvertersProvider, ConvertersProvider>()
                .AddTransient<IStreamReaderWrapper, StreamReaderWrapper>()
                .AddTransient<IFileWrapper, FileWrapper>()

                .AddTransient<IKeyBuilder<EUData>, KeyBuilder<EUData>>()
                .AddTransient<IKeyBuilder<Language>, KeyBuilder<Language>>()

                .AddTransient<IPropertyGrid>(_ =>
                {
                    // The grid is assembled from a visibility mutator, two resource sets, a
                    // presenter builder using the shared number-steps service and a default group
                    // resource before Create builds it.
                    var creator = new PropertyGridCreator();

                    creator.Add(new MutatorForVisibility());

                    creator.Add(new TestResource());
                    creator.Add(new ENResource());

                    creator.Add(new PresenterBuilder(SharedResources.CreateSharedPGNumberStepsService()));

                    creator.Add(new DefaultGroupResource());

                    return creator.Create();
                })
                .AddTransient<SharedSettingsForm>()
                .AddTransient<SharedSettingsViewModel>()
                .AddTransient<LanguageViewModel>()
                .AddTransient<EUViewModel>()
                .AddTransient<IMenuOptionService, MenuOptionService>();

        }

        /// <summary>
        /// Registers the same services as RegisterSharedSettings, except the stream, file and
        /// converter wrapper registrations, and its grid gets no MutatorForVisibility.
        /// SharedSettingsViewModel is built by a factory that takes IMenuOptionService from the
        /// container plus the code, subcode and application passed here. Every resolved view model
        /// therefore receives those same values.
        /// </summary>
        public static IServiceCollection RegisterProjectSettings(this IServiceCollection serviceCollection, Models.Codes code, Models.Subcodes subcode, Models.Application application)
        {
            return serviceCollection
                .AddTransient<ISettings<EUData>, Settings<EUData>>()
                .AddTransient<ISettings<Language>, Settings<Language>>()
                .AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
                .AddTransient<IEnumerable<IReadOnlyProvider>>(_ =>
                {
                    var providers = new List<IReadOnlyProvider>
                    {
                        new FileProvider(
                            Path.Combine(
                                Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location) ?? ".","test.json"),
                            new FileWrapper(),
                            new StreamReaderWrapper(),
                            new StreamWriterWrapper(),
                            new JsonSerializerService(
                                new ConvertersProvider(
                                    new JsonConverter[] { new ColorConverter() })))
                    };

                    return providers;
                })

                .AddTransient<IKeyBuilder<EUData>, KeyBuilder<EUData>>()
                .AddTransient<IKeyBuilder<Language>, KeyBuilder<Language>>()

                .AddTransient<IPropertyGrid>(_ =>
                {
                    var creator = new PropertyGridCreator();

                    //Test
                    creator.Add(new TestResource());
                    creator.Add(new ENResource());

                    creator.Add(new PresenterBuilder(SharedResources.CreateSharedPGNumberStepsService()));

                    creator.Add(new DefaultGroupResource());

                    return creator.Create();
                })
                .AddTransient<SharedSettingsForm>()
                .AddTransient(serviceProvider => new SharedSettingsViewModel(serviceProvider.GetRequiredService<IMenuOptionService>(), code, subcode, application))
                .AddTransient<LanguageViewModel>()
                .AddTransient<EUViewModel>()
                .AddTransient<IMenuOptionService, MenuOptionService>();

        }

    }
}
