using System;

namespace SyneLin
{
    /// <summary>Modes the application may run in; several can be on at once.</summary>
    [Flags]
    public enum AppUserModeType
    {
        /// <summary>Reports show the calculation details (for example the weld stress components).</summary>
        ShowCalcDetails = 1,

        /// <summary>XS mode; the calculation settings offered depend on it.</summary>
        XS = 2,
    }
}
