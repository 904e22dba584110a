namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	public enum DeflectionRequirementEc2
	{
		General,
		Brittle,
	}
}
