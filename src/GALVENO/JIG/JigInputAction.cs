namespace GALVENO.JIG
{
    /// <summary>
    /// Describes the current state of the jig.
    /// </summary>
    public enum JigInputAction
    {
        /// <summary>
        /// No jig is active.
        /// </summary>
        None,

        /// <summary>
        /// Just started a jig.
        /// </summary>
        Start,

        /// <summary>
        /// Started a jig where there is a current entity to continue with.
        /// </summary>
        Restart,

        /// <summary>
        /// User has completed jig input.
        /// </summary>
        End
    }
}
