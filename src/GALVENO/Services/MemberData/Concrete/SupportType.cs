namespace GALVENO.Services.MemberData.Concrete
{
	public enum SupportType
	{
		Fixed,
		Pinned,
		Sway,
	}
}
