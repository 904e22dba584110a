namespace AnalysisModel
{
	/// <summary>Kind of a solver load case.</summary>
	public enum CaseType
	{
		DeadLoad,
		Environmental,
		Seismic,
		SeismicY,
	}
}
