using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;
using PrideZa.Diagnostics;

namespace SyneLin.PluginReg
{
	/// <summary>
	/// Registers a Revit link with one Revit version by writing its add-in manifest into the add-ins
	/// folder of that version, and unregisters it by deleting the manifest. Subclasses set the
	/// manifest and assembly names. Both return 0 when done, 1 when that Revit version is not
	/// installed (nothing is written) and 2 when it failed.
	/// </summary>
	internal class RegRevit
	{
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("synelin.pluginreg.revit");

		protected string revitAddin;
		protected string revitVersion;
		protected string revitPluginName;
		protected string revitNamespace;
		protected string revitVendorId;
		protected string revitVendorDescription;
		protected string revitAddinName;
		protected string MsUnistallKeyName;
		protected string InstallLocValName;
		protected string DisplayValName;

		internal RegRevit()
		{
			revitAddin = "PrideZa.addin";
			revitVersion = "Revit";
			revitPluginName = "PrideZa.Revit.dll";
			revitNamespace = "PrideZa.Revit.ConnectionAddPanel";
			revitVendorId = "PrideZa";
			revitVendorDescription = "PrideZa";
			revitAddinName = "PrideZa";
			MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
			InstallLocValName = "InstallLocation";
			DisplayValName = "DisplayName";
		}

		internal int RegisterRevit(string version, LinkInstallerIntegration integration)
		{
			if (GetRevitInstallLocation(version) == null)
			{
				return 1;
			}

			try
			{
				string manifest = GetManifestPath(version);
				Directory.CreateDirectory(Path.GetDirectoryName(manifest));
				new XDocument(new XElement("RevitAddIns", new XElement("AddIn", new XAttribute("Type", "Application"),
					new XElement("Name", revitAddinName),
					new XElement("Assembly", Path.Combine(integration.PluginDirectory, revitPluginName)),
					new XElement("AddInId", GetAddInId().ToString()),
					new XElement("FullClassName", revitNamespace),
					new XElement("VendorId", revitVendorId),
					new XElement("VendorDescription", revitVendorDescription)))).Save(manifest);
				return 0;
			}
			catch (Exception ex)
			{
				logger.LogError("Registering the Revit " + version + " plugin failed", ex);
				return 2;
			}
		}

		internal int UnRegisterRevit(string version, LinkInstallerIntegration integration)
		{
			if (GetRevitInstallLocation(version) == null)
			{
				return 1;
			}

			try
			{
				File.Delete(GetManifestPath(version));
				return 0;
			}
			catch (Exception ex)
			{
				logger.LogError("Unregistering the Revit " + version + " plugin failed", ex);
				return 2;
			}
		}

		/// <summary>
		/// Install folder of the Revit version from the uninstall entries (the first whose display
		/// name holds "Revit 2020" for version 2020), or null when it is not installed.
		/// </summary>
		private string GetRevitInstallLocation(string version)
		{
			string name = revitVersion + " " + version;
			using (RegistryKey uninstall = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(MsUnistallKeyName))
			{
				if (uninstall == null)
				{
					return null;
				}

				foreach (string subKeyName in uninstall.GetSubKeyNames())
				{
					using (RegistryKey entry = uninstall.OpenSubKey(subKeyName))
					{
						string location = entry?.GetValue(InstallLocValName) as string;
						if ((entry?.GetValue(DisplayValName) as string)?.Contains(name) == true && !string.IsNullOrEmpty(location))
						{
							return location;
						}
					}
				}
			}

			return null;
		}

		private string GetManifestPath(string version)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "Revit", "Addins", version, revitAddin);
		}

		/// <summary>
		/// The add-in id Revit asks for: the same for a vendor and class every time, so a new
		/// registration replaces the old one.
		/// </summary>
		private Guid GetAddInId()
		{
			using (MD5 md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(revitVendorId + "." + revitNamespace)));
			}
		}
	}
}
