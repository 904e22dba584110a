namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Which EN 1992-1-1 checks and results a member's calculation runs.</summary>
	public interface ICalculationSetupEc2
	{
		bool ULSresponse { get; set; }

		bool ULSdiagram { get; set; }

		bool ULSShear { get; set; }

		bool ULSTorsion { get; set; }

		bool ULSInteraction { get; set; }

		bool SLScrack { get; set; }

		bool SLSstressLimitation { get; set; }

		bool Detailing { get; set; }

		bool MNKappaDiagram { get; set; }

		bool Fatigue { get; set; }

		bool CrossSectionCharacteristics { get; set; }

		bool SLSdeflections { get; set; }

		bool SLSstiffnesses { get; set; }
	}
}
