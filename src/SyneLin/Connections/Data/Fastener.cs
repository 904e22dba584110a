namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// Different types of fasteners: Bolt, Anchor, Contact
    /// </summary>
    [Serializable]
    public enum Fastener
    {
        /// <summary>
        /// Bolt is 0, so it is the default when unset.
        /// </summary>
        Bolt = 0,

        Anchor = 1,

        Contact = 2,
        Beam = 3, Weld = 4, HexBolt = 5, AnchorPlateHeadedAnchor = 6,
    }
}
