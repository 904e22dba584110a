using System;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>The components of loads and reactions that are drawn.</summary>
    [Flags]
    public enum eLoadReactionDrawItem
    {
        None = 0,
        Fx = 1,
        Fz = 2,
        My = 4,
    }
}
