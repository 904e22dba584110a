/*
 * Configures a viewport in two passes. It first builds three System.Drawing.Color values from byte
 * components read out of a palette, then applies those colours and several fixed settings. Next it
 * loads an assembly from a looked-up location, creates an object from a named type in it and, if
 * that object is an IScene3DSetup, applies several viewport settings again from it. If any step of
 * the loading fails, the method returns early and only the first pass's settings stay in place.
 */
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using ConModeler.ConnectionPlugIn;
using System.Reflection;

namespace PrideZa.SMember
{
internal static class IconStack
{
	public static void Execute(IViewport viewport)
	{
		PaletteSettingData palette = CommandStreamWindowDictionary.TogglePlugin();
		// Each extractor below takes l by ref, so l is fetched from the palette again before every
		// extraction. Reusing one value could let a change made by one call carry over into the
		// next.
		System.Windows.Media.Color l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte firstAlpha = EmulatorLoaderWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte firstRed = ServerWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte firstGreen = AspectScopeWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte firstBlue = ActivatorStackWindowDictionary.TogglePlugin(ref l);
		// The four bytes from the first source are combined into one colour in alpha, red, green,
		// blue order.
		System.Drawing.Color firstColor = LineTypeWindowDictionary.TogglePlugin(firstAlpha, firstRed, firstGreen, firstBlue);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte secondAlpha = EmulatorLoaderWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte secondRed = ServerWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte secondGreen = AspectScopeWindowDictionary.TogglePlugin(ref l);
		l = RegistrySettingsWindowDictionary.TogglePlugin(palette);
		byte secondBlue = ActivatorStackWindowDictionary.TogglePlugin(ref l);
		System.Drawing.Color secondColor = LineTypeWindowDictionary.TogglePlugin(secondAlpha, secondRed, secondGreen, secondBlue);
		// The third colour reads its components from ProcessOptionsWindowDictionary instead of the
		// source used for the first two colours.
		l = ProcessOptionsWindowDictionary.TogglePlugin(palette);
		byte thirdAlpha = EmulatorLoaderWindowDictionary.TogglePlugin(ref l);
		l = ProcessOptionsWindowDictionary.TogglePlugin(palette);
		byte thirdRed = ServerWindowDictionary.TogglePlugin(ref l);
		l = ProcessOptionsWindowDictionary.TogglePlugin(palette);
		byte thirdGreen = AspectScopeWindowDictionary.TogglePlugin(ref l);
		l = ProcessOptionsWindowDictionary.TogglePlugin(palette);
		byte thirdBlue = ActivatorStackWindowDictionary.TogglePlugin(ref l);
		System.Drawing.Color thirdColor = LineTypeWindowDictionary.TogglePlugin(thirdAlpha, thirdRed, thirdGreen, thirdBlue);
		// These calls set fixed defaults. Several of them are set again from the loaded setup
		// further down, so these values remain only if loading stops early.
		BuilderOptionsWindowDictionary.TogglePlugin(viewport, firstColor, secondColor, thirdColor, 0.7);
		BookmarkHelperWindowDictionary.TogglePlugin(viewport);
		XmlFileProviderWindowDictionary.TogglePlugin(viewport);
		PackageConverterWindowDictionary.TogglePlugin(viewport, (AntialiasingSamplesNumberType)4);
		TextFileQueueWindowDictionary.TogglePlugin(viewport, true);
		AssemblyWindowDictionary.TogglePlugin(viewport, true);
		RegistryResolverWindowDictionary.TogglePlugin(viewport, true);
		// The assembly location comes from a numeric string lookup. If the check on the loaded
		// assembly fails, the method ends with only the defaults applied.
		string iconLocation = XmlFileScope.TogglePlugin(63337);
		Assembly loadedAssembly = PluginScopeWindowDictionary.TogglePlugin(iconLocation);
		Assembly topologyAssembly = loadedAssembly;
		if (!DriveLoaderWindowDictionary.TogglePlugin(topologyAssembly, null))
		{
			return;
		}
		Assembly setupAssembly = topologyAssembly;
		string connectionTypeName = XmlFileScope.TogglePlugin(63372);
		// The object is created by type name from the same assembly. A null result, or an object
		// that is not an IScene3DSetup, also ends the method without reporting an error.
		object setupObject = DirectoryEventArgs.TogglePlugin(setupAssembly, connectionTypeName);
		if (setupObject == null)
		{
			return;
		}
		IScene3DSetup setup = setupObject as IScene3DSetup;
		if (setup == null)
		{
			return;
		}
		// Each call passes a value taken from the setup to a setter that also received a default
		// above, replacing that default. The same StreamLoaderWindowDictionary value drives both
		// the TextFileQueue and Assembly setters.
		ResourceManagerWindowDictionary.TogglePlugin(viewport, ImageEventArgsWindowDictionary.TogglePlugin(setup));
		PackageConverterWindowDictionary.TogglePlugin(viewport, ConnectionSetWindowDictionary.TogglePlugin(setup));
		TextFileQueueWindowDictionary.TogglePlugin(viewport, StreamLoaderWindowDictionary.TogglePlugin(setup));
		AssemblyWindowDictionary.TogglePlugin(viewport, StreamLoaderWindowDictionary.TogglePlugin(setup));
		RegistryResolverWindowDictionary.TogglePlugin(viewport, ProjectTypeWindowDictionary.TogglePlugin(setup));
		ReferenceHelperWindowDictionary.TogglePlugin(viewport, PackageWindowDictionary.TogglePlugin(setup));
	}
}
}
