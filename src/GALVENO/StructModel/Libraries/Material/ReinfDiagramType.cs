namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Stress-strain diagram of reinforcing and prestressing steel.
	/// </summary>
	public enum ReinfDiagramType
	{
		BilinerWithAnInclinedTopBranch,
		BilinerWithOutAnInclinedTopBranch,
		Biliniar,
		BilinerWithoutWithAnInclinedTopBranch,
		Polygon,
		PlasticNoSofteningNoHardening,
		PlasticWithSofteningWithHardening,
		ElastoPlasticWithHardening,
		Type1,
	}
}
