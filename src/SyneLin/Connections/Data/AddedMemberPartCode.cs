namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Used where to resize added member. Changes reference point.
    /// </summary>
    public enum AddedMemberPartCode
    {
        /// <summary>
        /// Reference point is begin point.
        /// </summary>
        End = 0,

        /// <summary>
        /// Reference point is end point.
        /// </summary>
        Begin = 1,
        A = 2
    }
}
