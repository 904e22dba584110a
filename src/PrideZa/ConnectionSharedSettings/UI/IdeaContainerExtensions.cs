/*
 * Wires steel settings for eight regional standards into an IIdeaContainer through fluent chains,
 * and each call returns the container so the registrations stack in order. The two public entry
 * points differ in which property-grid resource and menu-options service each region gets: project
 * grids with SteelMenuOptionsService, or member grids with SteelMemberMenuOptionsService. Only the
 * project entry point also registers SteelCommon. Every regional registration goes through one
 * private helper that adds the window and API plus two settings accessors. Every one of them
 * passes UpdatePresenterBuilder, so each property grid creator receives the same presenter
 * builder, validator and mutator.
 */
using System;
using PrideZa.ConnectionBasicTypes.SharedSettings.Extensions;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings;
using PrideZa.ConnectionSharedSettings.UI.PropertyGridResources;
using PrideZa.ConnectionSharedSettings.UI.PropertyGridResources.Member;
using PrideZa.ConnectionSharedSettings.UI.ViewModels;
using PrideZa.IoC;
using PrideZa.PropertyGrid.Creator;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using PrideZa.SharedSettings.UI.Extensions;
using PrideZa.SharedSettings.UI.Services;
using PrideZa.SharedSettings.UI.ViewModels;

namespace PrideZa.ConnectionSharedSettings.UI;

/// <summary>
/// Provides extension methods for registering steel project settings and members with the PrideZa IoC container.
/// </summary>
public static class IdeaContainerExtensions
{
    /// <summary>
    /// Registers the steel project settings.
    /// </summary>
    /// <param name="container">The IoC container to register the steel project settings with.</param>
    /// <returns>The IoC container with the registered steel project settings.</returns>
    public static IIdeaContainer RegisterSteelProjectSettings(this IIdeaContainer container)
    {
        // SteelCommon goes through the internal API call with metric, imperial and factory
        // providers but no view model, property grid or menu service. It gets an in-memory
        // accessor plus one backed by SteelFactoryProvider, unlike the regional roots, which go
        // through the helper below and get a Windows-user accessor instead. The region calls
        // repeat one pattern. Adding a standard means supplying its root, three providers, view
        // model and property grid types, with the same menu service and the same
        // UpdatePresenterBuilder callback.
        return
            container
          // SteelCommon for translation
          .RegisterApiForProjectSettingsInternal<SteelCommon, SteelMetricFactoryProvider, SteelImperialFactoryProvider, SteelFactoryProvider>()
          .RegisterSharedSettingsAccessor<SteelCommon, InMemoryProvider>()
          .RegisterSharedSettingsAccessor<SteelCommon, SteelFactoryProvider>()
          // Australian
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelAUS, SteelAUSMetricFactoryProvider, SteelAUSImperialFactoryProvider, SteelAUSFactoryProvider, SteelAUSSettingsFormViewModel, SteelAUSPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // Canadian
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelCAN, SteelCANMetricFactoryProvider, SteelCANImperialFactoryProvider, SteelCANFactoryProvider, SteelCANSettingsFormViewModel, SteelCANPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // China
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelCHN, SteelCHNMetricFactoryProvider, SteelCHNImperialFactoryProvider, SteelCHNFactoryProvider, SteelCHNSettingsFormViewModel, SteelCHNPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // Europe
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelEN, SteelENMetricFactoryProvider, SteelENImperialFactoryProvider, SteelENFactoryProvider, SteelENSettingsFormViewModel, SteelENPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // HongKong
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelHKG, SteelHKGMetricFactoryProvider, SteelHKGImperialFactoryProvider, SteelHKGFactoryProvider, SteelHKGSettingsFormViewModel, SteelHKGPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // Indian
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelIND, SteelINDMetricFactoryProvider, SteelINDImperialFactoryProvider, SteelINDFactoryProvider, SteelINDSettingsFormViewModel, SteelINDPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // Russian
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelRU, SteelRUMetricFactoryProvider, SteelRUImperialFactoryProvider, SteelRUFactoryProvider, SteelRUSettingsFormViewModel, SteelRUPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          // USA
          .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelUS, SteelUSMetricFactoryProvider, SteelUSImperialFactoryProvider, SteelUSFactoryProvider, SteelUSSettingsFormViewModel, SteelUSPropertyGrid, SteelMenuOptionsService>(UpdatePresenterBuilder)
          ;
    }

    /// <summary>
    /// Registers the steel member settings with the PrideZa container.
    /// </summary>
    /// <param name="container">The PrideZa container.</param>
    /// <returns>The PrideZa container with the steel member settings registered.</returns>
    public static IIdeaContainer RegisterSteelMemberProjectSettings(
        this IIdeaContainer container)
        => container
            // Australian
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelAUS, SteelAUSMetricFactoryProvider, SteelAUSImperialFactoryProvider, SteelAUSFactoryProvider, SteelAUSSettingsFormViewModel, SteelAUSMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // Canadian
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelCAN, SteelCANMetricFactoryProvider, SteelCANImperialFactoryProvider, SteelCANFactoryProvider, SteelCANSettingsFormViewModel, SteelCANMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // China
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelCHN, SteelCHNMetricFactoryProvider, SteelCHNImperialFactoryProvider, SteelCHNFactoryProvider, SteelCHNSettingsFormViewModel, SteelCHNMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // Europe
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelEN, SteelENMetricFactoryProvider, SteelENImperialFactoryProvider, SteelENFactoryProvider, SteelENSettingsFormViewModel, SteelENMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // HongKong
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelHKG, SteelHKGMetricFactoryProvider, SteelHKGImperialFactoryProvider, SteelHKGFactoryProvider, SteelHKGSettingsFormViewModel, SteelHKGMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // Indian
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelIND, SteelINDMetricFactoryProvider, SteelINDImperialFactoryProvider, SteelINDFactoryProvider, SteelINDSettingsFormViewModel, SteelINDMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // Russian
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelRU, SteelRUMetricFactoryProvider, SteelRUImperialFactoryProvider, SteelRUFactoryProvider, SteelRUSettingsFormViewModel, SteelRUMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder)
            // USA
            .RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<SteelUS, SteelUSMetricFactoryProvider, SteelUSImperialFactoryProvider, SteelUSFactoryProvider, SteelUSSettingsFormViewModel, SteelUSMemberPropertyGrid, SteelMemberMenuOptionsService>(UpdatePresenterBuilder);

    /// <summary>
    /// Shared step for each regional root: it registers the settings window and API, passing the
    /// optional creator callback and null as the second argument. It then adds an accessor through
    /// WindowsUserProvider with TFactoryProvider, and one through InMemoryProvider. The constraints
    /// tie all three providers and the resource to the same TRoot and require TRoot to have a
    /// parameterless constructor, so a mismatched type fails at compile time. With the default null
    /// callback UpdatePresenterBuilder does not run; both public methods pass it explicitly.
    /// </summary>
    private static IIdeaContainer RegisterWindowAndApiForProjectSettingsWithPropertyGridValidations<TRoot, TMetricFactoryProvider, TImperialFactoryProvider, TFactoryProvider, TViewModel, TResource, TMenuOptionsService>(
        this IIdeaContainer container,
        Action<PropertyGridCreator>? updatePresenterBuilder = null)
        where TRoot : IRoot, new()
        where TMetricFactoryProvider : UnitSystemFactoryProvider<TRoot>
        where TImperialFactoryProvider : UnitSystemFactoryProvider<TRoot>
        where TFactoryProvider : FactoryProvider<TRoot>
        where TViewModel : FormBaseViewModel
        where TResource : class, IPropertyGridResource<TRoot>
        where TMenuOptionsService : BaseMenuOptionsService
        => container
          .RegisterWindowAndApiForProjectSettings<TRoot, TMetricFactoryProvider, TImperialFactoryProvider, TFactoryProvider, TViewModel, TResource, TMenuOptionsService>(updatePresenterBuilder, null)
          .RegisterSharedSettingsAccessor<TRoot, WindowsUserProvider, TFactoryProvider>()
          .RegisterSharedSettingsAccessor<TRoot, InMemoryProvider>();

    /// <summary>
    /// Updates the presenter builder and property validators and mutators for the current container.
    /// </summary>
    /// <param name="creator">The property grid creator.</param>
    private static void UpdatePresenterBuilder(PropertyGridCreator creator)
    {
        // Runs as the callback for each registration, so every regional property grid creator
        // receives new instances of these three items rather than shared ones. The connection
        // presenter builder is added with 0 as its second argument.
        creator.Add(new ConnectionSharedSettingsPresenterBuilder(), 0);
        // The range validator and the currency mutator below both take int.MinValue, the smallest
        // int, which puts them at the opposite extreme from the presenter builder's 0 in whatever
        // ordering the creator derives from that value.
        creator.Add(new PrideZa.PropertyGrid.Toolkit.Validators.RangeValidator(), int.MinValue);
        // Comes from this assembly's own Mutators namespace, while the validator above is taken
        // from the shared property-grid toolkit.
        creator.Add(new PrideZa.ConnectionSharedSettings.UI.Mutators.CurrencyUnitSymbolMutator(), int.MinValue);
    }
}
