namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>The torsion reinforcement a section's design may use instead of the one given: diameters of the longitudinal and transverse bars.</summary>
	public interface IAlternativeTorsionCss : System.ICloneable
	{
		double DefTsLongLongDiameter { get; }

		double DefTsLongTransDiameter { get; }

		double DefTsTransLongDiameter { get; }

		double DefTsTransTransDiameter { get; }

		double MinTsLongLongDiameter { get; }

		string TsLongLongSteelGrade { get; }
	}
}
