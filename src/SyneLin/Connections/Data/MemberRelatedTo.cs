namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// The position of the local coordinate system is related either to the joint, or to member or to a plate.
    /// </summary>
    [Serializable]
    public enum MemberRelatedTo : int
    {
        /// <summary>
        /// The values match the first three of PlateRelatedTo, which also adds CoordSys.
        /// </summary>
        Joint = 0,

        Member = 1,

        Plate = 2,
        AddedMember = 3,
    }
}
