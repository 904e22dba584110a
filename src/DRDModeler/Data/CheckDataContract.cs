/*
 * Enums for version handling, check material kinds and predefined check combinations; the last
 * uses one bit per combination.
 */
using SyneLin.WsLibCss;
using System;



namespace DRDModeler.Data {
    /// <summary>
    /// Members take implicit values 0, 1 and 2, so Nothing is zero and DeleteResults |
    /// SwitchVersion10 equals 3.
    /// </summary>
    [Flags]
    public enum VersionFlags
    {
        Nothing,
        DeleteResults,
        SwitchVersion10,
    }

    public enum CheckMaterialType
    {
        NotDefined, 
        Concrete, 
        Reinforcement, 
        Tendons
    }

    public enum PredefinedCheckCombination : int{
        NotDefined = 0,
        C01 = 1 << 0,
        C02 = 1 << 1,
        C03 = 1 << 2,
        C04 = 1 << 3,
        C05 = 1 << 4,
        C06 = 1 << 5,
        C07 = 1 << 6,
        C08 = 1 << 7,
        C09 = 1 << 8,
        C10 = 1 << 9,
        C11 = 1 << 10,
        C12 = 1 << 11,
        C13 = 1 << 12,
        C14 = 1 << 13,
        C15 = 1 << 14,
        C16 = 1 << 15,
        /// <summary>
        /// 255 sets bits 0 to 7, that is C01 through C08.
        /// </summary>
        ULS = 255,
        /// <summary>
        /// 65280 is 0xFF00, bits 8 to 15, that is C09 through C16.
        /// </summary>
        SLS = 65280
    }
}
