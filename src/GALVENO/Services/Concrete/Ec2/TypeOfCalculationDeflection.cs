namespace GALVENO.Services.Concrete.Ec2
{
	public enum TypeOfCalculationDeflection
	{
		Total,
		Instant,
		Shrinkage,
		Creep,
	}
}
