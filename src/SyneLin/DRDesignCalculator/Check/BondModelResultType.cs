namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Value of the bond model check shown.
    /// </summary>
    public enum BondModelResultType
    {
        Stress,
        Eps,
        EndsN,
        BondForce,
        LimitBondForce,
        CheckBondForce,
        CheckStress,
        CheckStrain,
    }
}
