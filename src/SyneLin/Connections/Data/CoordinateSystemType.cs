/*
 * Chooses between a parent coordinate system and the global one, as a serializable int-backed
 * code.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Serializable]
    public enum CoordinateSystemType : int
    {
        ParentCss = 0,
        GlobalCss = 1,
    }
}
