namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// None is 0, so an unset value means no stiffeners; the values are plain, not flags.
    /// </summary>
    [Serializable]
    public enum EndPlateStiffener : int
    {
        /// <summary>
        /// There are no end plate stiffeners defined.
        /// </summary>
        None = 0,

        /// <summary>
        /// End plate stiffeners are placed deeper inside the section.
        /// </summary>
        Full = 1,

        /// <summary>
        /// End plate stiffeners end is at the very end of the "C" and "I" section
        /// </summary>
        Partial = 2,
    }
}
