namespace SyneLin.OpenModel.Concrete.CheckResult
{
    public enum CheckResult
    {
        Undefined,
        ResNo,
        ResOk,
        ResWarning,
        ResWarningPcont,
        ResWarningPdis,
        ResWarningPdisOverall,
        ResWarningAdd,
        ExceptionOccurred,
        CheckNoReinforcement,
        CheckNoReinforcementLimit,
        CheckWithReinforcement,
        CheckWithReinforcementLimit,
        NotChecked,
    }
}
