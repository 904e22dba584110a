using System.Collections.Generic;
using PrideZa.FemSolverAbstraction.Model;

namespace PrideZa.FemSolverAbstraction.Service
{
	/// <summary>
	/// Gives the solver input files of a calculation item.
	/// </summary>
	public interface ICalculationInput
	{
		IEnumerable<CalculationInput> GetInputFiles(string calcItemId);
	}
}
