using System.IO;

namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// One solver output file the calculation gives back, with what it belongs to (the counterpart of CalculationInput).
	/// </summary>
	public class CalculationOutput
	{
		public CalcMetadata CalcMetadata { get; set; }

		public Stream OutputFile { get; set; }
	}
}
