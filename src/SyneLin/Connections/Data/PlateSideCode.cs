namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// This is not a Flags enum, yet BothSides (3) equals LowerSide | UpperSide numerically, while
    /// Center (4) is a separate value, not a bit.
    /// </summary>
    [Serializable]
    public enum PlateSideCode : int
    {
        /// <summary>
        /// there is only one plate per assembly - it is a common code
        /// </summary>
        Default = 0,

        /// <summary>
        /// in the context of I or C section - lower flange
        /// </summary>
        LowerSide = 1,

        /// <summary>
        /// in the context of I or C section - upper flange
        /// </summary>
        UpperSide = 2,

        /// <summary>
        /// in the context of I or C section - both flanges
        /// </summary>
        BothSides = 3,

        /// <summary>
        /// in the context of I or C section - web
        /// </summary>
        Center = 4,
        AtWeb = 5, AtFlange = 6, Both = 7, Left = 8, Right = 9, Up = 10, Down = 11, LeftContinuous = 12
    }
}
