namespace SyneLin.DRDesign
{
    /// <summary>
    /// Shape of a lifting anchor: the anchor bar and its legs.
    /// </summary>
    public enum LiftingAnchorType
    {
        StraightAnchorSingleBar,
        StraightAnchorStraightLegs,
        StraightAnchorLShapedLegs,
        AngleAnchorStraightLegs,
        AngleAnchorLShapedLegs,
    }
}
