namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where an internal force is taken along a member.
    /// </summary>
    public enum InternalForcesPosType
    {
        Default,
        Left,
        Center,
        Right,
        Section,
        End,
        Dynamic,
    }
}
