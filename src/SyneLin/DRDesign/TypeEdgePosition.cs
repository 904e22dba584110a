namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where along a member part edge an item is placed.
    /// </summary>
    public enum TypeEdgePosition
    {
        WholeLength,
        Start,
        Middle,
        End,
        Both,
        Inset,
        Paneoff,
        PartEdge,
        PartEdgeToSegment,
    }
}
