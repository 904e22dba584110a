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
    }
}
