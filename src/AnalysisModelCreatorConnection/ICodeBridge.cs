using GALVENO.StructModel.Libraries.Material;

namespace AnalysisModelCreatorConnection
{
	/// <summary>
	/// The values of the design code that the connection analysis and checks take from it.
	/// </summary>
	public interface ICodeBridge
	{
		/// <summary>Design yield strength of a steel plate of the given thickness.</summary>
		double GetDesignYieldStrength(IMatSteel material, double thickness);
	}
}
