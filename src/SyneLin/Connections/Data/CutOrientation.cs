namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// The orientation of the connected member regarding to the beam reference member
    /// </summary>
    [Serializable]
    public enum CutOrientation : int
    {
        /// <summary>
        /// Numbering starts at 1, so default(CutOrientation), which is 0, matches no named value.
        /// </summary>
        Parallel = 1,

        Perpendicular = 2,
        in_beam_direction = 3, against_beam_direction = 4, m_cm_Horizontal = 5, m_cm_Vertical = 6, Beam = 7, RefBeam = 8, eCoordinateSystem = 9,
    }
}
