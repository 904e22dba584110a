namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Origin dimensions of the member.
    /// </summary>
    public enum OriginDimensions
    {
        /// <summary>
        /// Member dimensions are calculated from selected profile.
        /// </summary>
        ToProfile,

        /// <summary>
        /// Member dimensions are calculated from selected profile – symmetrical type.
        /// </summary>
        ToProfileSymmetrical,

        /// <summary>
        /// Member dimensions are rectangle.
        /// </summary>
        Rectangle,

        /// <summary>
        /// Member dimensions are rectangle – symmetrical type.
        /// </summary>
        RectangleSymmetrical,

        /// <summary>
        /// Member dimensions are calculated from circle profiles – CHS or CFCHS.
        /// </summary>
        Circle,

        /// <summary>
        /// Member dimensions are calculated from top of steel.
        /// </summary>
        TopOfSteel,
        Absolute, BottomAndLeft, BottomAndRight, Center, FirstAndLastBoltsCentroids, LeftAndTop, LineBoltRows, MemberFaces, MemberProjections, PlateEdges, PlateGrid, TopAndRight,
    }
}
