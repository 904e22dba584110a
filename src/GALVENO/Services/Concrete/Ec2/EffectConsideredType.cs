namespace GALVENO.Services.Concrete.Ec2
{
	public enum EffectConsideredType
	{
		SidesSway,
		TotalLength,
	}
}
