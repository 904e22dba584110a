namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Member alignment.
    /// </summary>
    public enum MemberAlignment
    {
        /// <summary>
        /// In node - profile web will be aligned with bolts on member plates.
        /// </summary>
        InNode,

        /// <summary>
        /// To member plate - bolts will be aligned with member plate.
        /// </summary>
        ToMemberPlate,
        CenterLine, Centered, Corner,
    }
}
