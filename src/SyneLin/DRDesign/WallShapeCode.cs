namespace SyneLin.DRDesign
{
    /// <summary>Shape of an opening in a wall.</summary>
    public enum WallShapeCode
    {
        Rectangular,
        RectangularByOffsets,
        Circle
    }
}
