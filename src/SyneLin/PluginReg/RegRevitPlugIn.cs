/*
 * Maps a Revit version string to a year-specific RegRevitPlugIn object and hands registration or
 * unregistration to it. The base constructor fills the shared add-in and uninstall-key fields.
 * Each year subclass then overwrites only the add-in file name and the plugin assembly name. Both
 * public entry points resolve the provider first, and that step may change the version they pass
 * on.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn : RegRevit
	{
		internal RegRevitPlugIn()
		{
			// Unmatched versions keep these values. Year subclasses run this constructor first,
			// then overwrite revitAddin and revitPluginName.
			revitAddin = "IdeaConnection.addin";
			revitVersion = "Revit";
			revitPluginName = "PrideZa.RevitPlugin.dll";
			revitNamespace = "PrideZa.Revit.ConnectionAddPanel";
			revitVendorId = "PrideZaPlugIn";
			revitVendorDescription = "PrideZa";
			revitAddinName = "PrideZa Plugin";
			MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
			InstallLocValName = "InstallLocation";
			DisplayValName = "DisplayName";
		}

		public static int RegisterRevitDPlugIn(string version, LinkInstallerIntegration integration)
		{
			// The provider is resolved before the version argument is read, so a null or blank
			// input reaches RegisterRevit as "2019".
			return GetPluginProvider(ref version).RegisterRevit(version, integration);
		}

		public static int UnRegisterRevitDPlugIn(string version, LinkInstallerIntegration integration)
		{
			return GetPluginProvider(ref version).UnRegisterRevit(version, integration);
		}

		/// <summary>
		/// Passed by ref so the defaulted year reaches the caller. Matching is exact, so "2025" or
		/// " 2020" gets this base object with "IdeaConnection.addin" and
		/// "PrideZa.RevitPlugin.dll".
		/// </summary>
		private static RegRevitPlugIn GetPluginProvider(ref string version)
		{
			if (string.IsNullOrWhiteSpace(version))
			{
				version = "2019";
			}

			RegRevitPlugIn regRevitPlugIn = new RegRevitPlugIn();

			switch (version)
			{
				case "2019":
					regRevitPlugIn = new RegRevitPlugIn2019();
					break;
				case "2020":
					regRevitPlugIn = new RegRevitPlugIn2020();
					break;
				case "2021":
					regRevitPlugIn = new RegRevitPlugIn2021();
					break;
				case "2022":
					regRevitPlugIn = new RegRevitPlugIn2022();
					break;
				case "2023":
					regRevitPlugIn = new RegRevitPlugIn2023();
					break;
				case "2024":
					regRevitPlugIn = new RegRevitPlugIn2024();
					break;
			}

			return regRevitPlugIn;
		}
	}
}
