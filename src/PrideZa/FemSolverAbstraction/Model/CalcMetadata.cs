namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// Which item and load case a solver input or output file belongs to.
	/// </summary>
	public class CalcMetadata
	{
		public string CalcItemId { get; set; }

		public string LoadCaseId { get; set; }
	}
}
