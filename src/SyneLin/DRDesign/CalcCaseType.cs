namespace SyneLin.DRDesign
{
    /// <summary>
    /// Kind of a design calculation case: a load case of a load group, a combination, a limit-state
    /// case or one of the special cases the solver runs (shrinkage, locked non-linearity, elastic
    /// member analysis).
    /// </summary>
    public enum CalcCaseType
    {
        LoadCase,
        Combination,
        Analysis,
        ULS,
        Serviceability,
        SLSCharacteristic,
        SLSQuasiPermanent,
        Permanent,
        Variable,
        Dead,
        Snow,
        Seismic,
        Prestress,
        Shrinkage,
        LoadReduction,
        CalculatingNFromPPlusKLockedNonlinearity,
        ElasticAnalysisMemberSLS,
    }
}
