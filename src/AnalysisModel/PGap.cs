using System;

namespace AnalysisModel
{
	/// <summary>The property of gap (contact) elements.</summary>
	[Serializable]
	public class PGap : AnalysisElemBase, IPGap
	{
		public double X { get; set; }

		public double Zmax { get; set; }

		public double Strength { get; set; }

		public object CrossSection { get; set; }

		public object Material { get; set; }

		public int GetId()
		{
			return Id;
		}

		public void SetCrossSection(object crossSection)
		{
			CrossSection = crossSection;
		}

		public void SetMaterial(object material)
		{
			Material = material;
		}

		public void SetStrength(double strength)
		{
			Strength = strength;
		}
	}
}
