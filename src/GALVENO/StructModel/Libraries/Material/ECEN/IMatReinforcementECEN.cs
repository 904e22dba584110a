using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Reinforcing steel to EN.
	/// </summary>
	public interface IMatReinforcementECEN : IMatReinforcement
	{
		ReinfType Type { get; }

		ReinfBarSurface BarSurface { get; }

		ReinfClass Class { get; }

		ReinfFabrication Fabrication { get; }

		ReinfDiagramType DiagramType { get; }

		ReinfFireDiagramType FireDiagramType { get; }

		/// <summary>
		/// Design yield strength: the characteristic yield strength divided by the safety factor.
		/// </summary>
		double GetYieldingPoint(double gammaS);

		/// <summary>
		/// Characteristic strain at maximum force.
		/// </summary>
		double GetStrainAtMaximumForce();

		/// <summary>
		/// Exponent of the rising branch of the Type1 diagram.
		/// </summary>
		double GetExponent();
	}
}
