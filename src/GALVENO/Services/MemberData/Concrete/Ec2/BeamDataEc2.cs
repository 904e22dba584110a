using GALVENO.Services.Concrete.Ec2;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Beam data of a concrete member to EN 1992-1-1 for one bending direction: span, supports and the deflection limits.</summary>
	public class BeamDataEc2
	{
		public TypeOfCalculationDeflection TypeOfCalculation { get; set; }

		public double Ln { get; set; }

		public double BeamSpanLength { get; set; }

		public TypeOfSupportConditions TypeOfSupportLeft { get; set; }

		public TypeOfSupportConditions TypeOfSupportRight { get; set; }

		public double WidthOfSupportLeft { get; set; }

		public double WidthOfSupportRight { get; set; }

		public TypeDeflectionSheme DeflectionSheme { get; set; }

		public bool CheckLimitDeflection { get; set; }

		public bool IsUserLimitDeflection { get; set; }

		public double UserLimitDeflection { get; set; }

		public bool CheckLimitDeflRheoEffects { get; set; }

		public double UserLimitDeflRheoEffects { get; set; }

		public bool IsAbsValueLimitDeflection { get; set; }

		public double RequiredCamber { get; set; }

		public bool IsYDirectionData { get; set; }
	}
}
