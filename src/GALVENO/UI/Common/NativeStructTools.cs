using System.IO;
using System.Xml.Serialization;

namespace GALVENO.UI.Common
{
    /// <summary>Writes native structures as XML text and reads them back.</summary>
    public static class NativeStructTools
    {
        private static readonly XmlSerializer placementSerializer = new XmlSerializer(typeof(NativeMethods.WINDOWPLACEMENT));

        public static string WindowsPlacementToString(NativeMethods.WINDOWPLACEMENT placement)
        {
            using (var writer = new StringWriter())
            {
                placementSerializer.Serialize(writer, placement);
                return writer.ToString();
            }
        }

        /// <summary>Throws InvalidOperationException when the text is not a placement.</summary>
        public static NativeMethods.WINDOWPLACEMENT WindowPlacementFromString(string placement)
        {
            using (var reader = new StringReader(placement))
            {
                return (NativeMethods.WINDOWPLACEMENT)placementSerializer.Deserialize(reader);
            }
        }
    }
}
