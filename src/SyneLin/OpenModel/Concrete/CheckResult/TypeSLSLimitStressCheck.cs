namespace SyneLin.OpenModel.Concrete.CheckResult
{
    public enum TypeSLSLimitStressCheck
    {
        Undefined,
        No,
        Rebar,
        StirrupLeg,
        RebarRow,
        Detailing,
        Anchorage,
        BuckleBars,
        SLSConcreteCompLimitCheck,
        SLSIrreversibleCreepCheck,
        SLSLongitudalCompCheck,
        SLSLongitudalCompMinCheck,
        SLSLongitudalTensCheck,
        SLSLongitudalTensMAxCheck,
    }
}
