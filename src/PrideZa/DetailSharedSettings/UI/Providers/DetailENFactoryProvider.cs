/*
 * Binds the DetailEN settings type to its metric and imperial factory providers by passing both,
 * with the general settings, to the FactoryProvider base, adding no logic of its own.
 */
using PrideZa.DetailSharedSettings.UI.Codes;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Attributes;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.DetailSharedSettings.UI.Providers;

public class DetailENFactoryProvider : FactoryProvider<DetailEN>
{
	/// <summary>
	/// Both unit-system providers must be resolvable before this one can be built.
	/// </summary>
	public DetailENFactoryProvider(
		DetailENMetricFactoryProvider metricFactoryProvider,
		DetailENImperialFactoryProvider imperialFactoryProvider,
		[UseProviders(typeof(WindowsUserProvider), typeof(GeneralSettingsMetricFactoryProvider))] ISettings<GeneralSettings> generalSettings) :
		base(metricFactoryProvider, imperialFactoryProvider, generalSettings)
	{
	}
}
