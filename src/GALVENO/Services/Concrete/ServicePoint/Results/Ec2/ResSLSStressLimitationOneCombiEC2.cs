using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS stress limitation to EN 1992-1-1, 7.2, for one combination: what was checked and the governing point.</summary>
	public class ResSLSStressLimitationOneCombiEC2 : ResOneCombiBase
	{
		public TypeSLSLimitStressCheck TypeCheck { get; set; }

		/// <summary>The point with the highest stress against its limit.</summary>
		public StressCheckPoint CheckExtremePoint { get; set; }
	}
}
