namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// Which ends of a member are trimmed.
    /// </summary>
    public enum TrimMemberType
    {
        None,
        Begin,
        End,
        Both,
    }
}
