namespace SyneLin.MprlModel
{
    /// <summary>Kind of fastener of a library (MPRL) fastener item.</summary>
    public enum FastenerType
    {
        Bolt = 0,
    }
}
