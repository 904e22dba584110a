using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The detailing check to EN 1992-1-1, sections 8 and 9, for one combination.</summary>
	public class ResULSDetailingOneCombiEC2 : ResOneCombiBase
	{
		public double CheckValueLongReinf { get; set; }

		public double CheckValueShearReinf { get; set; }
	}
}
