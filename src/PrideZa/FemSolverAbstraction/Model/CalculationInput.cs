using System.IO;

namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// One solver input file handed to the calculation, with what it belongs to.
	/// </summary>
	public class CalculationInput
	{
		public CalcMetadata CalcMetadata { get; set; }

		public Stream InputFile { get; set; }
	}
}
