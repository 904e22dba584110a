namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Which EN 1992-1-1 checks and results a member's calculation runs.</summary>
	public class CalculationSetupEc2 : ICalculationSetupEc2
	{
		public bool ULSresponse { get; set; }

		public bool ULSdiagram { get; set; }

		public bool ULSShear { get; set; }

		public bool ULSTorsion { get; set; }

		public bool ULSInteraction { get; set; }

		public bool SLScrack { get; set; }

		public bool SLSstressLimitation { get; set; }

		public bool Detailing { get; set; }

		public bool MNKappaDiagram { get; set; }

		public bool Fatigue { get; set; }

		public bool CrossSectionCharacteristics { get; set; }

		public bool SLSdeflections { get; set; }

		public bool SLSstiffnesses { get; set; }
	}
}
