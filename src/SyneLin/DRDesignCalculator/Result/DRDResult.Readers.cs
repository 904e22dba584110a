using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Core of the design result: the analysis model the results belong to and the readers of its
	/// element, node and data results.
	/// </summary>
	public abstract partial class DRDResult : IDisposable
	{
		/// <summary>The finite element model the results were computed on.</summary>
		protected IAnalysisModel analysisModel;

		protected ResultElement1DReader StressReader1D { get; set; } = new ResultElement1DReader(ResultElement1DReader.ResultType.Stresses);

		protected ResultElement1DReader StrainReader1D { get; set; } = new ResultElement1DReader(ResultElement1DReader.ResultType.Strains);

		protected ResultElement1DReader ForceReader1D { get; set; } = new ResultElement1DReader(ResultElement1DReader.ResultType.InternalForces);

		/// <summary>Stress results of the 2D and bond elements that carry the bars.</summary>
		protected ResultElement2DReader StressReader2D { get; set; } = new ResultElement2DReader(ResultElement2DReader.ResultType.Total);

		/// <summary>Strain results of the 2D and bond elements that carry the bars.</summary>
		protected ResultElement2DReader StrainReader2D { get; set; } = new ResultElement2DReader(ResultElement2DReader.ResultType.Total);

		protected ResultNodeReader NodeSource { get; set; } = new ResultNodeReader(ResultNodeReader.ResultType.Displacements);

		protected DataElement1DReader BondData1DReader { get; set; } = new DataElement1DReader();

		protected DataElement1DReader TensionStiffeningData1DReader { get; set; } = new DataElement1DReader();

		/// <summary>True when there is a result with its analysis model.</summary>
		public static bool IsValid(DRDResult result)
		{
			return result != null && result.analysisModel != null;
		}

		public void Dispose()
		{
			if (analysisModel != null)
			{
				analysisModel.Dispose();
				analysisModel = null;
			}
		}
	}
}
