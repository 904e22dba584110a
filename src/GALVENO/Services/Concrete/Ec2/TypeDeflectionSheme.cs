namespace GALVENO.Services.Concrete.Ec2
{
	public enum TypeDeflectionSheme
	{
		Cantilever,
		MiddleSpan,
		FixedRigidEnd,
		FixedElasticEnd,
		ContinuousEqSpans,
		ContinuousUneqSpans,
		ContinuousColumn,
		CantileverSpanP,
		ContinuousColPonC1,
		ContinuousColAandB,
		FlatSlabContinuous,
	}
}
