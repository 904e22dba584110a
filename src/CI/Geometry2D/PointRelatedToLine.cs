namespace CI.Geometry2D
{
    /// <summary>Side of a directed line on which a point lies.</summary>
    public enum PointRelatedToLine
    {
        OnLine = 0,
        LeftOfLine,
        RightOfLine,
    }
}
