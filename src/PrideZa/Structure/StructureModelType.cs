namespace PrideZa.Structure
{
	/// <summary>
	/// Which model a view of the structure works on. The code fixes 1 as the member model and 2 as
	/// the connection model.
	/// </summary>
	public enum StructureModelType
	{
		/// <summary>The member model.</summary>
		SMember = 1,

		/// <summary>The connection's three-dimensional model.</summary>
		ThreeDimensional = 2,

		Model3D,
		AnalysisModel,
		DesignModel,
		InternalForces,
		Linear,
		Solid,
		Template,
		Include,
		IncludeOnly,
	}
}
