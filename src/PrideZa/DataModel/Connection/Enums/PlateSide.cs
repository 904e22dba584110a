namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Position of the stiffener web - flange, member - member.
    /// </summary>
    public enum PlateSide
    {
        /// <summary>
        /// Lower side.
        /// </summary>
        LowerSide,

        /// <summary>
        /// Upper side.
        /// </summary>
        UpperSide,

        /// <summary>
        /// Both sides.
        /// </summary>
        BothSides,

        /// <summary>
        /// Center.
        /// </summary>
        Center,
        Left, Right, LeftContinuous,
    }
}
