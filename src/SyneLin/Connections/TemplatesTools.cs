using System.IO;
using System.Text.RegularExpressions;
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

        private static readonly Regex beamPath = new Regex(@"^\s*BeamByOperationId\((-?\d+)\)");

        private static readonly Regex plateOfBeamPath = new Regex(@"^\s*BeamByOperationId\((-?\d+)\)\.GetPlate\((-?\d+)\)");

        /// <summary>True when the path starts with a beam given by its operation id, "BeamByOperationId(n)".</summary>
        public static bool IsBeamByOperationArg(string path) => path != null && beamPath.IsMatch(path);

        /// <summary>The operation id n of a path "BeamByOperationId(n)..."; 0 for another path.</summary>
        public static int ParseBeamOperationId(string path)
        {
            Match m = beamPath.Match(path ?? string.Empty);
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        /// <summary>
        /// The beam's operation id and the plate id of a path "BeamByOperationId(b).GetPlate(p)"; both 0
        /// for another path.
        /// </summary>
        public static void ParsePlateOfBeam(string path, out int beamOperationId, out int plateId)
        {
            Match m = plateOfBeamPath.Match(path ?? string.Empty);
            beamOperationId = m.Success ? int.Parse(m.Groups[1].Value) : 0;
            plateId = m.Success ? int.Parse(m.Groups[2].Value) : 0;
        }
    }
}
