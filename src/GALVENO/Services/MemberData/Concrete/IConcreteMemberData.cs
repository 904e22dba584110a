namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>Data of a concrete member, whatever the code.</summary>
	public interface IConcreteMemberData
	{
	}
}
