namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Represents the clash type
    /// </summary>
    public enum ClashType
    {
        /// <summary>
        /// NotSet is 0, so an unset value is distinct from either clash kind.
        /// </summary>
        NotSet = 0,

        // clash between plates
        PlateClash = 1,

        // Weld clash with any part
        WeldClash = 2,
    }
}
