namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Kind of material of a library item; kinds combine as flags. The spellings of one kind share
    /// its value.
    /// </summary>
    [System.Flags]
    public enum MaterialType
    {
        None = 0,
        NotDefined = None,

        Steel = 1,
        STEEL = Steel,
        steel = Steel,
        MT_STEEL = Steel,
        kSteel = Steel,
        msSteel = Steel,
        msSteelPlate = Steel,
        eHSS_Steel = Steel,

        Concrete = 2,
        C = Concrete,
        msC = Concrete,
        RC = Concrete,
        eHSC_Concrete = Concrete,

        Reinforcing = 4,
        ReinforcementSteel = Reinforcing,

        PrestressingSteel = 8,
        Steel_PreStress = PrestressingSteel,

        Bolt = 16,

        WeldingProperties = 32,
        Welding = WeldingProperties,
        Weld = WeldingProperties,
        WELDMATERIAL = WeldingProperties,
        eBSS_Weld = WeldingProperties,

        Timber = 64,
        TimberEn = 128,
        Premium = 256,

        /// <summary>A general isotropic material.</summary>
        eIsotropic = 512,
    }
}
