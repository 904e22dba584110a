namespace GALVENO.Services.MemberData.Concrete
{
	public enum InputValue
	{
		Automatic,
		Manual,
		MinimumValue,
	}
}
