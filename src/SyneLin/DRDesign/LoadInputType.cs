namespace SyneLin.DRDesign
{
    /// <summary>
    /// How the loads of a calculation case are given: a standard load case, characteristic values,
    /// or a stress-strain state taken over from another analysis.
    /// </summary>
    public enum LoadInputType
    {
        LoadCaseStandard,
        Characteristic,
        StressStrain,
    }
}
