using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup
{
	/// <summary>A calculation setup of a design code, with the non-conformity issues its checks can raise.</summary>
	public interface ICalculationSetup
	{
		INonConformitySetup NonConformity { get; }
	}
}
