namespace GALVENO.StructModel.Loading
{
	public enum LoadDirection
	{
		ABCS,
		FromGlobal,
		Global,
		GlobalZ,
		LD_Z,
		Local,
		Parallel,
		Perpendicular,
		X,
	}
}
