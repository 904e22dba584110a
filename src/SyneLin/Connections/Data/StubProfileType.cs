/*
 * Serializable codes for the profile a stub uses: Beam, Selected or None.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Serializable]
    public enum StubProfileType : int
    {
        Beam = 0,

        Selected = 1,

        None = 2
    }
}
