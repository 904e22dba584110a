namespace SyneLin.DRDesign
{
    /// <summary>
    /// How a line load is placed: along a straight line or a polyline, on a wall edge, over the
    /// whole length, or as a homogeneous line load at a site reference.
    /// </summary>
    public enum TypeLinePosition
    {
        Linear,
        Polyline,
        OnWallEdge,
        PositionAll,
        SiteReference_Homogen_LineLoad,
    }
}
