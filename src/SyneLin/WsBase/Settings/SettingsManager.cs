using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SyneLin.WsBase.Settings
{
	/// <summary>Writes the settings registry to the user's files.</summary>
	public static class SettingsManager
	{
		/// <summary>Writes the values of the category to the user's file of the category.</summary>
		public static void SaveRegistrySettings(string category)
		{
			string file = AppRegistry.UserFile(category);
			XDocument document;
			lock (AppRegistry.SyncRoot)
			{
				document = new XDocument(new XElement("Settings", AppRegistry.Category(category).Select(v => new XElement("Value", new XAttribute("Name", v.Key), v.Value))));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			document.Save(file);
		}
	}
}
