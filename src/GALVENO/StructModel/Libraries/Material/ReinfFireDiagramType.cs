namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Stress-strain diagram of reinforcement in fire.
	/// </summary>
	public enum ReinfFireDiagramType
	{
		FireBilinerWithAnInclinedTopBranch,
		FireBilinerWithOutAnInclinedTopBranch,
	}
}
