namespace GALVENO.Concrete.SingleCheckProject
{
	public enum PrestressInputType
	{
		StressPerStage,
		Losses,
	}
}
