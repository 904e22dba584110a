using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>Common state of the parts of a connection model (plates, welds, rebars, clashes ...).</summary>
    public abstract class ConnectionPartBase : IConnectionPart
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int UniqueId { get; set; }

        public int OperationId { get; set; }

        public int OperationSubId { get; set; }

        public object Parameters { get; set; }

        public bool IsValidForAnalysis { get; set; }

        /// <summary>True while the part's geometry waits to be built again.</summary>
        public bool IsGeometryInvalidated { get; set; }

        /// <summary>Placement of the part's assembly in the global coordinate system.</summary>
        public IMatrix44 AssemblyMatrix { get; set; }
    }
}
