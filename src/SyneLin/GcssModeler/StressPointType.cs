namespace SyneLin.GcssModeler
{
    /// <summary>Kind of a stress point (fibre) of a general cross-section.</summary>
    public enum StressPointType
    {
        General,
        Point,
        Segment,
        StressPointZoneCorner,
        StressPointVertex,
        ConcreteStrain,
    }
}
