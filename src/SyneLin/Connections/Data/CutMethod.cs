namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// The member cut method for MemberConnected and MemberSplice commands
    /// </summary>
    [Serializable]
    public enum CutMethod : int
    {
        /// <summary>
        /// BoundingBox is 0, so it is the cut method when nothing is set.
        /// </summary>
        BoundingBox = 0,

        Surface = 1,

        Mitre = 2,

        SurfaceAll = 3,
        Cope = 4, NotchedEndCope = 5, RectangularContouringCut = 6, SolidIntersection = 7, Unknown = 8, m_cm_AutogenicCut = 9, m_cm_Mitre = 10, m_cm_Plasma = 11, m_cm_Radial = 12,
    }
}
