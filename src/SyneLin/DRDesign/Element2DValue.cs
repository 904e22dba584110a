namespace SyneLin.DRDesign
{
    /// <summary>
    /// A result value of a 2D (wall) element: strains, principal and von Mises stresses, the
    /// stresses and internal forces of the concrete strength checks, their ratio, and the values of
    /// the applied-load (App) and anchorage checks. Check data stores it as an int.
    /// </summary>
    public enum Element2DValue
    {
        Eps1,
        Eps2,
        PrincipalStress1,
        PrincipalStress2,
        MaximalPrincipalStress,
        VonMises,
        StressNormalTensileY,
        StressNormalTensileZ,
        StressCompresiveY,
        StressCompresiveZ,
        InternalforceNormalTension,
        InternalforceNormalCompression,
        InternalforceShear,
        InternalForceCrack,
        Ratio,
        AppStressMajor,
        AppStrainMajor,
        AppStrainMin,
        WallRebarAnchorageCriterion,
    }
}
