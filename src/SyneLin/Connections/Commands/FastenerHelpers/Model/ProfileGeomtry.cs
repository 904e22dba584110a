using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
    /// <summary>
    /// Geometric dimension properties for the profile
    /// </summary>
    public class ProfileGeomtry
    {
        /// <summary>
        /// Rows of the fasteners
        /// </summary>
        public List<FastenerRow> FastenerRows { get; set; } = new List<FastenerRow>();

        /// <summary>
        /// Fastener dictionary
        /// </summary>
        public Dictionary<RowColPair, RowColGridPoint> FastenerDictionary { get; set; } = new Dictionary<RowColPair, RowColGridPoint>();
    }
}
