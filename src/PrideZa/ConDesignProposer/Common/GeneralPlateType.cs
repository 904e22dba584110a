using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Kinds of general plates counted in a connection.</summary>
    [Flags]
    public enum GeneralPlateType
    {
        None = 0,
        Base = 1,
        BasePlateOnError = 2,
        Stiffener = 4,
    }
}
