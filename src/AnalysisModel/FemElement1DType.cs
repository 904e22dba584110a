namespace AnalysisModel
{
	/// <summary>Kinds of one-dimensional finite elements.</summary>
	public enum FemElement1DType
	{
		Beam,
		General,
		Truss,
		RodElement3DGeometric,
	}
}
