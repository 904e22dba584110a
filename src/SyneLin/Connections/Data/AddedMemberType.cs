namespace SyneLin.Connections.Data
{
    /// <summary>
    /// StiffeningMember is 0, so an unset value means a stiffening member.
    /// </summary>
    public enum AddedMemberType
    {
        /// <summary>
        /// Opened section - normaly Division by 3
        /// </summary>
        StiffeningMember = 0,

        /// <summary>
        /// Whole Section 
        /// </summary>
        SolidMember = 1,
        DiagonalBrace = 2, eLine = 3
    }
}
