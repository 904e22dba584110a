namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a rectangular bearing plate: the member part edge it sits on, where along and
    /// across the edge, and its sizes [m].
    /// </summary>
    public interface IRectBearingPlateParam
    {
        string Name { get; }

        int Index { get; }

        MemberPart2D MemberPart2D { get; }

        int MemberPartEdgeIndex { get; }

        EdgeOrientationType EdgeOrientation { get; }

        double EccentricityY { get; }

        double DistanceInPerpendicularDirection { get; }

        double Width { get; }

        double Height { get; }

        double Depth { get; }

        int OperationId { get; }

        /// <summary>The member part the plate is placed on.</summary>
        ModelBase MasterComponent { get; }

        /// <summary>Height of the plate in the model [m].</summary>
        double GeometricPositionZ { get; }

        /// <summary>Position of the plate along the edge [m].</summary>
        double PositionOnEdge { get; }

        /// <summary>The plate is placed at a node (of index <see cref="NodeIndex"/>).</summary>
        bool Node { get; }

        int NodeIndex { get; }
    }
}
