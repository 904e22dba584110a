using System.Collections.Generic;
using PrideZa.FemSolverAbstraction.Model;

namespace PrideZa.FemSolverAbstraction.Service
{
	/// <summary>
	/// Takes the solver output files of a calculation item back.
	/// </summary>
	public interface ICalculationOutput
	{
		void EvaluateOutputFiles(string calcItemId, IEnumerable<CalculationOutput> outputFiles);
	}
}
