namespace GALVENO.Results
{
	/// <summary>
	/// Kind of results read from the solver's result files.
	/// </summary>
	public enum TypeResults
	{
		Unknown,
		Both,
		ContactStress,
		Criteria2D,
		DeformationNodes,
		ExtremeMemberForce,
		ExtremeMemberPosition,
		FEM1DForces,
		ImperfectionCaseLevel,
		InternalForce2D,
		InternalForces,
		InternalForces1D,
		InternalForcesNLA,
		Member,
		MemberForces,
		MemberLevel,
		NodalBinderDegreeOfHydration,
		NodalHeatFlow,
		NodalHeatOfHydration,
		NodalPorosity,
		NodalTemperature,
		NormalResults,
		Plates,
		ReactionNodes,
		ReactionSupports,
		Stress2D,
		Stresses1D,
		StressesInGridNodes,
		UC2D,
	}
}
