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
		/// <summary>Constant moment at the start of the length (end 1).</summary>
		ConstMomentL1,
		/// <summary>Constant moment at the end of the length (end 2).</summary>
		ConstMomentL2,
		/// <summary>Second-order moment.</summary>
		Moment2ndOrder,
	}
}
