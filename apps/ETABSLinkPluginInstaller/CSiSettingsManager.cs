/*
 * Keeps an ETABS settings XML file in memory and edits its plugin list. The root's PlugIn element
 * holds, as text, a serialized string array. Each string in it is one XML-serialized PlugIn led by
 * a byte order mark character. The constructor parses this nested list once. Add, remove and
 * lookup change only the in-memory list, and the file is untouched until Save reserializes the
 * list into the element and writes the whole document back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using PrideZa.Diagnostics;

namespace CSiLinkPluginInstaller
{
	internal class CSiSettingsManager
	{
		private const string IdeaPluginNameFormat = "Idea{0}v1PluginWrapper";
		private readonly string appName;
		private readonly IIdeaLogger logger;
		private readonly XDocument mainDoc;
		private readonly List<PlugIn> plugIns;

		private readonly string settingsFilePath;

		public CSiSettingsManager(IIdeaLogger logger, string settingsFilePath, string appName)
		{
			logger.LogDebug("Loading {settingsFilePath}", settingsFilePath);

			mainDoc = XDocument.Load(settingsFilePath);
			var pluginElement = GetPluginElement(mainDoc);
			if (pluginElement != null)
			{
				// An XmlSerializer string array has the wrapper <ArrayOfString> with one <string>
				// child per item; an inner document with no root throws NotSupportedException.
				IEnumerable<XElement> z = XDocument.Parse(pluginElement.Value).Root?.Elements("string") ?? throw new NotSupportedException();
				// One malformed entry makes the constructor throw, so the whole file fails to
				// load.
				plugIns = z.Select(e => ReadXmlString(e.Value)).ToList();
			}
			else
			{
				logger.LogDebug("No plugins found");
				plugIns = new List<PlugIn>();
			}

			// The fields are assigned after loading, so the code above uses the logger parameter.
			this.logger = logger;
			this.settingsFilePath = settingsFilePath;
			this.appName = appName;
		}

		/// <summary>
		/// For the app name "ETABS" this is "IdeaETABSv1PluginWrapper".
		/// </summary>
		public string IdeaPluginName => string.Format(IdeaPluginNameFormat, appName);

		public void AddPlugin(PlugIn plugin)
		{
			plugIns.Add(plugin);
		}

		public PlugIn GetIdeaPlugin()
		{
			var name = IdeaPluginName;
			// Only the first entry with this exact name is returned; later duplicates are never
			// seen.
			return plugIns.FirstOrDefault(p => p.Name == name);
		}

		public void RemovePlugin(PlugIn plugin)
		{
			// PlugIn does not override Equals, so this removes the first element that is this same
			// instance.
			plugIns.Remove(plugin);
		}

		public void Save()
		{
			logger.LogDebug("Saving {appName} settings to {settingsFilePath}", appName, settingsFilePath);
			var strings = plugIns.Select(GetXmlString).Where(s => !string.IsNullOrEmpty(s)).Cast<string>().ToArray();

			using TextWriter textWriter = new StringWriter();
			// Serializing a string array gives the ArrayOfString wrapper that the constructor
			// reads back.
			var serializer = new XmlSerializer(strings.GetType());

			serializer.Serialize(textWriter, strings);
			var modifiedValue = textWriter.ToString() ?? throw new Exception();

			var pluginElement = GetPluginElement(mainDoc);
			// A missing PlugIn element is created under the root, so plugins added to a file
			// lacking it are saved too.
			if (pluginElement == null && mainDoc.Root != null)
			{
				pluginElement = new XElement("PlugIn");
				mainDoc.Root.Add(pluginElement);
			}

			if (pluginElement != null)
			{
				// Setting Value escapes the XML into text and replaces the element's earlier
				// contents.
				pluginElement.Value = modifiedValue;
				mainDoc.Save(settingsFilePath);
			}

			logger.LogDebug("Settings is saved");
		}

		private static XElement GetPluginElement(XDocument mainDoc)
		{
			return mainDoc.Root?.Element("PlugIn");
		}

		private static string GetXmlString(PlugIn p)
		{
			var xmlWriterSettings = new System.Xml.XmlWriterSettings
			{
				Indent = false,
				NewLineHandling = System.Xml.NewLineHandling.None
			};

			using var ms = new MemoryStream();
			using var sw = new StreamWriter(ms, System.Text.Encoding.UTF8);
			using var xw = System.Xml.XmlWriter.Create(sw, xmlWriterSettings);
			var itemSerializer = new XmlSerializer(typeof(PlugIn));

			var ns = new XmlSerializerNamespaces();
			// Mapping the empty prefix to no namespace keeps xsi/xsd declarations out of each
			// entry.
			ns.Add(string.Empty, string.Empty);

			itemSerializer.Serialize(xw, p, ns);
			ms.Position = 0;

			var xml = new StreamReader(ms).ReadToEnd();
			// The leading byte order mark character matches the stored entry format, and
			// ReadXmlString strips it again before deserializing.
			return xml.Insert(0, "\ufeff");
		}

		private static PlugIn ReadXmlString(string xmlString)
		{
			if (xmlString[0] == '\ufeff')
			{
				xmlString = xmlString.Substring(1);
			}

			TextReader reader = new StringReader(xmlString);
			// The empty default namespace matches entries written without any namespace.
			var serializer = new XmlSerializer(typeof(PlugIn), string.Empty);
			var z = (PlugIn) serializer.Deserialize(reader);
			return z ?? throw new System.Xml.XmlException("Unable to read CSi settings file");
		}
	}
}
