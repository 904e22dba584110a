namespace DRDModeler.DRDPlugIn
{
    /// <summary>The reinforcement value shown for the ULS strength check: strain, stress and the check ratios.</summary>
    public enum ReinforcementUlsResultType
    {
        EpsX,
        StressX,
        CheckStrain,
        CheckStress,
        CheckYieldStress,
    }
}
