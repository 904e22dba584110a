using System;

namespace SyneLin.MprlModel
{
    /// <summary>
    /// Shape family of a library (MPRL) cross-section, one bit a family so a filter can hold several;
    /// the form code of an item names them by these names, '|' between. Short names share the value
    /// of the family they name.
    /// </summary>
    [Flags]
    public enum CssType
    {
        None = 0,
        ANGLE = 1,
        CHANNEL = 2,
        IShape = 4,
        Tee = 8,
        CHS = 16,
        RHS = 32,
        SHS = 64,
        Rect = 128,
        Round = 256,
        L = ANGLE,
        LCss = ANGLE,
        U = CHANNEL,
        I = IShape,
        ICss = IShape,
    }
}
