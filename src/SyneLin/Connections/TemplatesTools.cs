using System.IO;
using System.Xml.Serialization;
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
    /// <summary>
    /// Reading of connection templates.
    /// </summary>
    public static class TemplatesTools
    {
        /// <summary>Reads a connection template from its XML.</summary>
        public static ConnectionTemplate XmlToTemplate(string templateXml)
        {
            var serializer = new XmlSerializer(typeof(ConnectionTemplate));
            using (var reader = new StringReader(templateXml))
            {
                return (ConnectionTemplate)serializer.Deserialize(reader);
            }
        }
    }
}
