/*
 * Flags for beam kinds; every nonzero member is one bit, so Structural | Stub equals 5.
 */
namespace SyneLin.Connections.Model
{
    using System;

    [Flags]
    [Serializable]
    public enum BeamType
    {
        NotSet = 0,

        Structural = 1,

        Added = 2,

        Stub = 4,

        Cleat = 8,

        ShearIron = 16,

        Solid = 32,

        Rigid = 64
    }
}
