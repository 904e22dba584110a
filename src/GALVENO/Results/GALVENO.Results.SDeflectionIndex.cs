namespace GALVENO.Results
{
    // $-PUB_START-$

    /// <summary>
    /// Deflection index type
    /// </summary>
    public enum DeflectionIndex
    {
        /// <summary>
        /// Not defined.
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Total Y.
        /// </summary>
        Total_Y = 1,
        /// <summary>
        /// Total Z.
        /// </summary>
        Total_Z = 2,
        /// <summary>
        /// Linear Y.
        /// </summary>
        Lin_Y = 3,
        /// <summary>
        /// Linear Z.
        /// </summary>
        Lin_Z = 4,
        /// <summary>
        /// Serviceability Service Load Long Term Y.
        /// </summary>
        SS_LL_Y = 5,
        /// <summary>
        /// Serviceability Service Load Long Term Z.
        /// </summary>
        SS_LL_Z = 6,
        /// <summary>
        /// Serviceability Service Load Total Y.
        /// </summary>
        SS_TL_Y = 7,
        /// <summary>
        /// Serviceability Service Load Total Z.
        /// </summary>
        SS_TL_Z = 8,
        /// <summary>
        /// Limit Service Load Long Term Y.
        /// </summary>
        LS_LL_Y = 9,
        /// <summary>
        /// Limit Service Load Long Term Z.
        /// </summary>
        LS_LL_Z = 10,
        /// <summary>
        /// Incremental Y.
        /// </summary>
        Incr_Y = 11,
        /// <summary>
        /// Incremental Z.
        /// </summary>
        Incr_Z = 12,
        /// <summary>
        /// Size of enum.
        /// </summary>
        Size = 13
    }

    // $-PUB_END-$
}
