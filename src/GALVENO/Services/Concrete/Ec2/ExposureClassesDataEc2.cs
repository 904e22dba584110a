using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>Exposure classes of a concrete member to EN 1992-1-1, table 4.1.</summary>
	public class ExposureClassesDataEc2 : IExposureClassesDataEc2
	{
		public bool NoCorrosionCheck { get; set; }

		public bool CarbonationCheck { get; set; }

		public ExposureClassEc2 Carbonation { get; set; }

		public bool ChloridesCheck { get; set; }

		public ExposureClassEc2 Chlorides { get; set; }

		public bool ChloridesFromSeaCheck { get; set; }

		public ExposureClassEc2 ChloridesFromSea { get; set; }

		public bool FreezeAttackCheck { get; set; }

		public ExposureClassEc2 FreezeAttack { get; set; }

		public bool ChemicalAttackCheck { get; set; }

		public ExposureClassEc2 ChemicalAttack { get; set; }
	}
}
