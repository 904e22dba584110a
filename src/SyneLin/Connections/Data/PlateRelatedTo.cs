namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// The position of the local coordinate system is related either to the joint, or to member or to a plate.
    /// </summary>
    [Serializable]
    public enum PlateRelatedTo : int
    {
        /// <summary>
        /// Values 0 to 2 match MemberRelatedTo; CoordSys (3) exists only here.
        /// </summary>
        Joint = 0,

        Member = 1,

        Plate = 2,

        // Global CSs - 0,0,0
        CoordSys = 3,
        Local = 4
    }
}
