namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	public enum TypeSLSLimitStressCheck
	{
		Anchorage,
		BuckleBars,
		Detailing,
		No,
		Rebar,
		RebarRow,
		SLSConcreteCompLimitCheck,
		SLSIrreversibleCreepCheck,
		SLSLongitudalCompCheck,
		SLSLongitudalCompMinCheck,
		SLSLongitudalTensCheck,
		SLSLongitudalTensMAxCheck,
		StirrupLeg,
		Undefined,
	}
}
