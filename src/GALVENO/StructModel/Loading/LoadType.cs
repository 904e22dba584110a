namespace GALVENO.StructModel.Loading
{
	public enum LoadType
	{
		Force,
		Moment,
		Permanent,
		SurfaceLoad,
		SurfaceLoadZ,
		UniformMoment,
	}
}
