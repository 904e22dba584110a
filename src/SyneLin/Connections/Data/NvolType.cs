namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// Implicit values are Member=0 and Plate=1, so reordering changes them.
    /// </summary>
    [Serializable]
    public enum NvolType
    {
        /// <summary>
        /// added member, stiffeners, e.t.c
        /// </summary>
        Member,

        /// <summary>
        /// beam reference memeber or CD2/CD3 connected members
        /// </summary>
        Plate,
    }
}
