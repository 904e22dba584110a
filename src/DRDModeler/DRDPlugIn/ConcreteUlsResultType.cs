namespace DRDModeler.DRDPlugIn
{
    /// <summary>The concrete value shown for the ULS strength check: strains, equivalent strains and stresses, the check ratios, the directions and the coefficient kc.</summary>
    public enum ConcreteUlsResultType
    {
        StrainEq,
        Strain2,
        Strain2Eq,
        StressEq,
        Directions,
        CheckStrain,
        CheckStress,
        CoeffKc,
    }
}
