using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The result of one check for one combination: the design forces, the check value against
	/// its limit, the verdict and the non-conformities found.
	/// </summary>
	public abstract class ResOneCombiBase : IResOneCombiBase
	{
		/// <summary>Design internal forces of the combination.</summary>
		public CI.Common.InternalForce Fd { get; set; }

		public INonConformityInSection NonConformityInSection { get; set; }

		public CheckResult Result { get; set; }

		public double CheckValue { get; set; }

		public double LimitCheckValue { get; set; }

		/// <summary>Which check the result is of.</summary>
		public CalculationType Check { get; set; }
	}
}
