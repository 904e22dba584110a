namespace SyneLin.DRDesign
{
    /// <summary>
    /// Whether an internal force acts in the member's own direction or the opposite one.
    /// </summary>
    public enum OrientationType
    {
        Basic,
        Opposite,
    }
}
