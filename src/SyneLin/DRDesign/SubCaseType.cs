namespace SyneLin.DRDesign
{
    /// <summary>
    /// Kind of sub-case a design calculation case is split into for the solver (load level, state of
    /// the material, eigen-mode and sequence cases).
    /// </summary>
    public enum SubCaseType
    {
        Default,
        Characteristic,
        Construction,
        CrackedConcrete,
        CrackedReinforced,
        Cracking,
        Crushing,
        Dead,
        EigenMode,
        IdealCracked,
        Linear,
        Long,
        LongTerm,
        Longterm,
        MassYY,
        Nonlinear,
        Permanent,
        Prestress,
        Prestressing,
        SLS,
        SLSCharacteristic,
        SLSQuasiPermanent,
        ST_Longterm,
        SelfWeight,
        SequenceELF,
        SequenceLump,
        ServiceabilityLoadNoCrackWidth,
        SlsCharacteristic,
        SlsQuasiPermanent,
        SpecialLoads,
        ULS,
        ULSAccidentalSeismic,
        ULSPermanentOrTransient,
        ULSPermanentPrestressing,
        Vertical,
        Yielding,
    }
}
