/*
 * Maps one plugin entry of the CSi settings file for XmlSerializer. The Order values fix the
 * element order to ClassID, ClassVersion, m_name, m_Path, m_Text, m_found, m_Info, m_Hide,
 * whatever the order of the properties.
 */
using System.Xml.Serialization;

namespace CSiLinkPluginInstaller
{
	/// <summary>
	///     Serialize CSi settings file
	/// </summary>
	public class PlugIn
	{
		// Serialize PlugIn classes
		public PlugIn()
		{
			
		}

		/// <summary>
		/// Only name, path and text are set here; the other properties keep their defaults, so
		/// Found is true and Hide is false.
		/// </summary>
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

		[XmlElement(ElementName = "m_found", Order = 6)]
		public bool Found { get; set; } = true;


		[XmlElement(ElementName = "m_Hide", Order = 8)]
		public bool Hide { get; set; }

		[XmlElement(ElementName = "m_Info", Order = 7)]
		public string Info { get; set; } = string.Empty;

		[XmlElement(ElementName = "m_name", Order = 3)]
		public string Name { get; set; } = "IdeaSAP2000v1PluginWrapper";

		[XmlElement(ElementName = "m_Path", Order = 4)]
		public string Path { get; set; } = string.Empty;

		
		[XmlElement(ElementName = "m_Text", Order = 5)]
		public string Text { get; set; } = string.Empty;
	}
}
