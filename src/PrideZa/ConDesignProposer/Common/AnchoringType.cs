using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Kinds of anchoring counted in a connection: under a base plate, or by an anchored connector grid (L-frame).</summary>
    [Flags]
    public enum AnchoringType
    {
        None = 0,
        Plate = 1,
        LFrame = 2,
    }
}
