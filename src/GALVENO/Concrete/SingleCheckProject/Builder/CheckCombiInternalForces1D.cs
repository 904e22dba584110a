namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>The internal forces of a member section under one check combination.</summary>
	internal class CheckCombiInternalForces1D
	{
		internal CheckCombiInternalForces1D(CI.Common.InternalForce internalForce)
		{
			IntForce = internalForce;
		}

		internal CI.Common.InternalForce IntForce { get; }
	}
}
