namespace GALVENO.Results.Checks
{
	public enum CheckResult
	{
		CheckNoReinforcement,
		CheckNoReinforcementLimit,
		CheckWithReinforcement,
		CheckWithReinforcementLimit,
		ExceptionOccurred,
		Fail,
		NotApplicable,
		NotChecked,
		Ok,
		ResNo,
		ResOk,
		ResWarning,
		ResWarningAdd,
		ResWarningPcont,
		ResWarningPdis,
		ResWarningPdisOverall,
		Undefined,
	}
}
