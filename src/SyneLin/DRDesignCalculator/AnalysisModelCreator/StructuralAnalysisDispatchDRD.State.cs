using AnalysisModel;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>State of the 2D design model's analysis model builder: the model it builds and its id sequence.</summary>
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>The finite element model being built.</summary>
		private AnalysisModelK2 analysisModel;

		/// <summary>Ids of the elements the builder creates.</summary>
		private readonly CBushPropertySetter cBushPropertySetter = new CBushPropertySetter();
	}
}
