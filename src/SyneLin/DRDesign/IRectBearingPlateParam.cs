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
    }
}
