namespace SyneLin.DRDesign
{
    /// <summary>
    /// The end of a member part edge an anchor offset is measured from.
    /// </summary>
    public enum SquarePosition
    {
        Left,
        Right
    }
}
