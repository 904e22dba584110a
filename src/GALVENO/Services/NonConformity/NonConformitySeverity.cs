namespace GALVENO.Services.NonConformity
{
	public enum NonConformitySeverity
	{
		DimensioningNeeded,
		Error,
		ImpossibleToContinue,
		Information,
		Ok,
		SkippedCalculation,
		Success,
		Unknown,
		Warning,
	}
}
