using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>Exposure classes of a concrete member to EN 1992-1-1, table 4.1: for each attack, whether it applies and its class.</summary>
	public interface IExposureClassesDataEc2
	{
		bool NoCorrosionCheck { get; set; }

		bool CarbonationCheck { get; set; }

		ExposureClassEc2 Carbonation { get; set; }

		bool ChloridesCheck { get; set; }

		ExposureClassEc2 Chlorides { get; set; }

		bool ChloridesFromSeaCheck { get; set; }

		ExposureClassEc2 ChloridesFromSea { get; set; }

		bool FreezeAttackCheck { get; set; }

		ExposureClassEc2 FreezeAttack { get; set; }

		bool ChemicalAttackCheck { get; set; }

		ExposureClassEc2 ChemicalAttack { get; set; }
	}
}
