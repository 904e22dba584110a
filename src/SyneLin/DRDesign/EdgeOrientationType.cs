namespace SyneLin.DRDesign
{
    /// <summary>
    /// Which way an edge is followed, or from which side an item is placed on it.
    /// </summary>
    public enum EdgeOrientationType
    {
        FromBegin,
        FromEnd,
        Forward,
        Counterclockwise,
        Inner,
        Left,
        Top,
    }
}
