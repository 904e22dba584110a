namespace AnalysisModel
{
	/// <summary>The kind of analysis the solver runs on a model.</summary>
	public enum SolverAnalysisType
	{
		NotSet,
		Linear,
		LinearElastic,
		FirstOrder,
		FirstOrderIterated,
		SecondOrder,
		NonLinear,
		Nonlinear = NonLinear,
		GeometricNonLinear,
		XFEMNonLinear,
		LBA,
		EigenBuckling,
		CombinedBucklings,
		MNA,
		Mna = MNA,
		GMNIA,
		Gmnia = GMNIA,
		ModalData,
		FreqAnalysis,
		Model2D,
		Model3D,
		FrameNla,
		FrameNlaLongTerm,
		FrameNonLinear,
		ConstructionStages,
		Elimination,
		Stt,
		First = FirstOrder,
	}
}
