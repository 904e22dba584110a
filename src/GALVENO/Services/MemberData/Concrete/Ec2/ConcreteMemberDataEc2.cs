using System.Collections.Generic;
using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Data of a concrete member checked to EN 1992-1-1.</summary>
	public class ConcreteMemberDataEc2 : ConcreteMemberData, IConcreteMemberDataEc2
	{
		public ConcreteMemberDataEc2()
		{
			ExposureClassesData = new ExposureClassesDataEc2();
			CalculationSetup = new CalculationSetupEc2();
		}

		/// <summary>Factor kx of the limit crack width wmax.</summary>
		public double CoeffKxForWmax { get; set; }

		public DeflectionRequirementEc2 DeflectionRequirement { get; set; }

		/// <summary>The exposure classes of the attacks switched on; X0 when no corrosion is checked.</summary>
		public IEnumerable<string> ExposureClasses
		{
			get
			{
				var data = ExposureClassesData as IExposureClassesDataEc2;
				if (data == null)
					yield break;
				if (data.NoCorrosionCheck)
				{
					yield return GALVENO.Services.Setup.Concrete.Ec2.ExposureClassEc2.X0.ToString();
					yield break;
				}
				if (data.CarbonationCheck)
					yield return data.Carbonation.ToString();
				if (data.ChloridesCheck)
					yield return data.Chlorides.ToString();
				if (data.ChloridesFromSeaCheck)
					yield return data.ChloridesFromSea.ToString();
				if (data.FreezeAttackCheck)
					yield return data.FreezeAttack.ToString();
				if (data.ChemicalAttackCheck)
					yield return data.ChemicalAttack.ToString();
			}
		}

		protected override object CreateColumnData()
		{
			return new ColumnDataEc2();
		}

		protected override object CreateBeamData(bool yDirection)
		{
			return new BeamDataEc2 { IsYDirectionData = yDirection };
		}
	}
}
