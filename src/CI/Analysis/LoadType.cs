namespace CI.Analysis
{
	/// <summary>Kind of a load acting on a checked section.</summary>
	public enum LoadType
	{
		All,
		Force,
		Moment,
		ConstMomentL,
		InitialCurvature,
		InteractionForces,
		Permanent,
		Variable,
		PrestressAll,
		PrestressPrim,
		PrestressSec,
		PrestressStress,
	}
}
