namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>The shear reinforcement a section's design may use instead of the one given: stirrup angle, diameters and spacings.</summary>
	public interface IAlternativeShearCss : System.ICloneable
	{
		double CsAngleAdj { get; }

		bool CsAngleAdjReqd { get; }

		double DefCsDiameter { get; }

		double MinCsDiameter { get; }

		double CsDiameter { get; }

		double CsSpacingInLong { get; }

		double CsSpacingInTrans { get; }
	}
}
