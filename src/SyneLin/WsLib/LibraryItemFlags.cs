using System;

namespace SyneLin.WsLib
{
    /// <summary>State flags of a library item used in a project.</summary>
    [Flags]
    public enum LibraryItemFlags
    {
        None = 0,

        /// <summary>The item is no longer offered by the library it came from.</summary>
        Unavailable = 1,
    }
}
