using System.Windows.Media.Media3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>A change queued for a weld whose geometry must be adapted (new type or new end points).</summary>
    public class WeldUpdateParam
    {
        /// <summary>The weld to adapt.</summary>
        public IWeld Weld { get; set; }

        public WeldTypeCode WeldType { get; set; }

        public Point3D EndWeldPoint1235 { get; set; }

        public Point3D EndWeldPoint18910 { get; set; }
    }
}
