using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Settings of the application by category: named text values, read from the user's file of the
	/// category on first use and written back by <see cref="SettingsManager.SaveRegistrySettings"/>.
	/// Defaults are the values of the category file shipped in the program folder.
	/// </summary>
	public static class AppRegistry
	{
		internal static readonly object SyncRoot = new object();

		private static readonly Dictionary<string, Dictionary<string, string>> categories = new Dictionary<string, Dictionary<string, string>>();

		private static readonly Dictionary<string, Dictionary<string, string>> defaults = new Dictionary<string, Dictionary<string, string>>();

		internal static string UserFile(string category) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PrideZa", "Settings", category + ".xml");

		private static string DefaultFile(string category) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", category + ".xml");

		/// <summary>The values of the category in memory; the caller holds <see cref="SyncRoot"/>.</summary>
		internal static Dictionary<string, string> Category(string category) => Get(categories, category, UserFile(category));

		private static Dictionary<string, string> Get(Dictionary<string, Dictionary<string, string>> cache, string category, string file)
		{
			if (!cache.TryGetValue(category, out Dictionary<string, string> values))
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (XElement value in XDocument.Load(file).Root.Elements("Value"))
					{
						values[(string)value.Attribute("Name")] = value.Value;
					}
				}
				cache[category] = values;
			}
			return values;
		}

		public static string GetValue(string category, string name)
		{
			lock (SyncRoot)
			{
				return Category(category).TryGetValue(name, out string value) ? value : null;
			}
		}

		public static string GetDefaultValue(string category, string name)
		{
			lock (SyncRoot)
			{
				return Get(defaults, category, DefaultFile(category)).TryGetValue(name, out string value) ? value : null;
			}
		}

		public static void SetValue(string category, string name, string value)
		{
			lock (SyncRoot)
			{
				Category(category)[name] = value;
			}
		}

		public static string GetSteelPaletteSettings(string category) => GetValue(category, "SteelPaletteSettings");

		public static string GetDefaultSteelPaletteSettings(string category) => GetDefaultValue(category, "SteelPaletteSettings");

		public static string GetConcretePaletteSettings(string category) => GetValue(category, "ConcretePaletteSettings");

		public static string GetDefaultConcretePaletteSettings(string category) => GetDefaultValue(category, "ConcretePaletteSettings");
	}
}
