/*
 * Loads the host application's settings XML and keeps its plugin entries as an editable list of
 * PlugIn objects. The PlugIn element's text is itself an XML document, an array of strings, where
 * each string holds one serialized PlugIn prefixed with a U+FEFF character. The constructor
 * unpacks these layers, and Save packs them the same way back into the element and writes the
 * whole file.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CSiLinkPluginInstaller;

internal class CSiSettingsManager
{
    private const string IdeaPluginNameFormat = "Idea{0}v1PluginWrapper";
    private readonly string appName;
    /// <summary>
    /// Filled once in the constructor; AddPlugin and RemovePlugin change only this list, and
    /// nothing reaches disk until Save.
    /// </summary>
    private readonly List<PlugIn> plugIns;
    private readonly XDocument mainDoc;
    private readonly string settingsFilePath;
    private readonly IIdeaLogger logger;

    public CSiSettingsManager(IIdeaLogger logger, string settingsFilePath, string appName)
    {
        logger.LogDebug("Loading {settingsFilePath}", settingsFilePath);
        mainDoc = XDocument.Load(settingsFilePath);
        XElement? pluginElement = GetPluginElement(mainDoc);

        if (pluginElement != null)
        {
            // The element's Value is the unescaped inner XML text, so it can be parsed as a
            // separate document.
            var pluginConfigDoc = XDocument.Parse(pluginElement.Value);

            IEnumerable<XElement>? elements = pluginConfigDoc.Root?.Elements("string");

            if (elements == null)
            {
                // An inner document without a root cannot be read, so loading stops here instead
                // of treating it as an empty list.
                throw new NotSupportedException();
            }

            // Any entry that fails to deserialize aborts the whole constructor, so no partial list
            // is ever built.
            plugIns = elements.Select(e => ReadXmlString(e.Value)).ToList();
        }
        else
        {
            logger.LogDebug("No plugins found");
            plugIns = new List<PlugIn>();
        }

        this.logger = logger;
        this.settingsFilePath = settingsFilePath;
        this.appName = appName;
    }

    public string IdeaPluginName => string.Format(IdeaPluginNameFormat, appName);

    public void AddPlugin(PlugIn plugin)
    {
        plugIns.Add(plugin);
    }

    public PlugIn? GetIdeaPlugin()
    {
        string ideaPluginName = IdeaPluginName;

        // Only the first entry with this name is returned; further duplicates stay in the list.
        return plugIns.FirstOrDefault(p => p.Name == ideaPluginName);
    }

    public void RemovePlugin(PlugIn plugin)
    {
        // PlugIn does not override Equals, so this removes the exact instance passed, which is the
        // one GetIdeaPlugin returned.
        plugIns.Remove(plugin);
    }

    /// <summary>
    /// When the settings file has no PlugIn element, one is created under the root, so added plugins
    /// are saved too.
    /// </summary>
    public void Save()
    {
        logger.LogDebug("Saving {appName} settings to {settingsFilePath}", appName, settingsFilePath);

        // Entries that serialize to an empty string are left out of the saved file.
        string[] plugInsXmls = plugIns
            .Select(p => GetXmlString(p))
            .Where(s => !string.IsNullOrEmpty(s))
            .Cast<string>()
            .ToArray();

        using TextWriter sw = new StringWriter();
        var s = new XmlSerializer(plugInsXmls.GetType());

        s.Serialize(sw, plugInsXmls);

        string xmlString = sw.ToString() ?? throw new Exception();

        XElement? plugInsElement = GetPluginElement(mainDoc);

        if (plugInsElement == null && mainDoc.Root != null)
        {
            plugInsElement = new XElement("PlugIn");
            mainDoc.Root.Add(plugInsElement);
        }

        if (plugInsElement != null)
        {
            // Setting Value replaces the element's contents with the text, escaped as needed; when
            // the document has no root, nothing is written.
            plugInsElement.Value = xmlString;
            mainDoc.Save(settingsFilePath);
        }

        logger.LogDebug("Settings is saved");
    }

    private static XElement? GetPluginElement(XDocument mainDoc)
    {
        return mainDoc.Root?.Element("PlugIn");
    }

    private static string GetXmlString(PlugIn p)
    {
        var settings = new XmlWriterSettings { Indent = false, NewLineHandling = NewLineHandling.None };

        using var ms = new MemoryStream();
        using var sw = new StreamWriter(ms, Encoding.UTF8);
        using XmlWriter xw = XmlWriter.Create(sw, settings);

        var s = new XmlSerializer(typeof(PlugIn));
        var ns = new XmlSerializerNamespaces();

        ns.Add(string.Empty, string.Empty);
        s.Serialize(xw, p, ns);

        ms.Position = 0;

        string xmlString = new StreamReader(ms).ReadToEnd();

        // Each stored entry starts with U+FEFF, which ReadXmlString strips again on load.
        return xmlString.Insert(0, "\xFEFF");
    }

    private static PlugIn ReadXmlString(string xmlString)
    {
        // Only one leading U+FEFF is removed, so entries written with or without it both parse.
        if (xmlString[0] == 0xFEFF)
        {
            xmlString = xmlString.Substring(1);
        }

        TextReader sr = new StringReader(xmlString);

        var s = new XmlSerializer(typeof(PlugIn), string.Empty);

        return (PlugIn?)s.Deserialize(sr) ?? throw new XmlException("Unable to read CSi settings file");
    }
}
