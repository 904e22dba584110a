namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>The internal forces of a member section under one combination, without the combination kept.</summary>
	internal class SimpleCheckCombiInternalForces1D
	{
		internal SimpleCheckCombiInternalForces1D(CI.Common.InternalForce internalForce)
		{
			IntForce = internalForce;
		}

		internal CI.Common.InternalForce IntForce { get; }
	}
}
