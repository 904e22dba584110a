namespace SyneLin.Connections.Data
{
    /// <summary>
    /// None is 0, so an unset field means no alignment; the values run explicitly from 0 to 2.
    /// </summary>
    public enum AlignmentType
    {
        /// <summary>
        /// without alignment
        /// </summary>
        None = 0,

        /// <summary>
        /// coordinate system of the member is aligned with the g1 ORCS
        /// </summary>
        ToMemberPlate = 1,

        /// <summary>
        /// coordinate system of the member is aligned with the 
        /// Orcs after rotation around y-axis and 
        /// after reorientation of member axis through the center of the connection zone
        /// </summary>
        ToMemberPlateRotateThenTranslate = 2,
        CenterLine = 3, UpperSide = 4, m_at_Centered = 5, m_at_Corner = 6
    }
}
