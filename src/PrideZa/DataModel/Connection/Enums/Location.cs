namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Location to create a stiffener - left side, right side, both sides or center.
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// Left side.
        /// </summary>
        LeftSide,

        /// <summary>
        /// Right side.
        /// </summary>
        RightSide,

        /// <summary>
        /// Both sides.
        /// </summary>
        BothSides,

        /// <summary>
        /// Center.
        /// </summary>
        Center,
        Top, Bottom, Circumferential, Custom, DistanceFromBeamAxis, DistanceFromMemberAxis, DistanceCenterWebs, EvenlyBetweenFlanges,
    }
}
