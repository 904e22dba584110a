using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Materials of the parts counted in one kind of design operation.</summary>
    [Flags]
    public enum MaterialType
    {
        None = 0,
        Steel = 1,
        Timber = 2,
    }
}
