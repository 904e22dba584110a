/*
 * Describes one plugin entry as XmlSerializer reads and writes it; the Order values put the
 * elements in the sequence ClassID, ClassVersion, m_name, m_Path, m_Text, m_found, m_Info, m_Hide,
 * which differs from the declaration order.
 */
using System.Xml.Serialization;

namespace CSiLinkPluginInstaller;

public class PlugIn
{
    /// <summary>
    /// XmlSerializer needs this parameterless constructor; the property defaults remain for any
    /// element missing from the XML it reads.
    /// </summary>
    public PlugIn()
    {
    }

    public PlugIn(string name, string path, string text)
    {
        Name = name;
        Path = path;
        Text = text;
    }

    [XmlElement(Order = 1)]
    public string ClassID { get; set; } = "S_PlugIn";

    [XmlElement(Order = 2)]
    public int ClassVersion { get; set; } = 2;

    [XmlElement(ElementName = "m_Hide", Order = 8)]
    public bool Hide { get; set; }

    [XmlElement(ElementName = "m_found", Order = 6)]
    public bool Found { get; set; } = true;

    [XmlElement(ElementName = "m_Info", Order = 7)]
    public string Info { get; set; } = string.Empty;

    [XmlElement(ElementName = "m_name", Order = 3)]
    public string Name { get; set; } = "IdeaSAP2000v1PluginWrapper";

    [XmlElement(ElementName = "m_Path", Order = 4)]
    public string Path { get; set; } = string.Empty;

    [XmlElement(ElementName = "m_Text", Order = 5)]
    public string Text { get; set; } = string.Empty;
}
