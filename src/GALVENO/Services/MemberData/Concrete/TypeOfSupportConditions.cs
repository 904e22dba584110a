namespace GALVENO.Services.MemberData.Concrete
{
	public enum TypeOfSupportConditions
	{
		None,
		Cantilever,
		MiddleSpan,
		Continuous,
		Simple,
	}
}
