namespace GALVENO.Services.Setup.Concrete.ACI
{
	/// <summary>A concrete setup to ACI 318, as the design calculations read it.</summary>
	public interface IConcSetupACI
	{
		/// <summary>Strength reduction factor applied to the characteristic strengths.</summary>
		double Phi { get; }
	}
}
