namespace SyneLin.GeometricItems
{
    /// <summary>Kind of a <see cref="Segment"/> of a polyline.</summary>
    public enum SegmentType
    {
        StartPoint = 0,
        Line,
        Arc,
        RetangularArc,
        ArcWithFixedCenter,
        QuarterEllipse,
    }
}
