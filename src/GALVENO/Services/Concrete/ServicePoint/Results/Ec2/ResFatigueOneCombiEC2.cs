using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The fatigue check to EN 1992-1-1, 6.8, for one combination: the method that decided and the forces of the cycle.</summary>
	public class ResFatigueOneCombiEC2 : ResOneCombiBase
	{
		public FatigueMethod DecissionMethod { get; set; }

		public CI.Common.InternalForce InternalForceMax { get; set; }

		public CI.Common.InternalForce InternalForceMin { get; set; }
	}
}
