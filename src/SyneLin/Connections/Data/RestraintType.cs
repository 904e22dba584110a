namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// Continuous is 0, so an unset value means a continuous restraint.
    /// </summary>
    [Serializable]
    public enum RestraintType : int
    {
        /// <summary>
        /// A structural member or connected plate acts as a continuous restraint.
        /// </summary>
        Continuous = 0,

        /// <summary>
        /// A structural member or connected plate acts in a single point.
        /// </summary>
        Discrete = 1
    }
}
