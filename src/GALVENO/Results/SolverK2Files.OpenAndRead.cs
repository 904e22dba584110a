using AnalysisModel;
using GALVENO.StructModel;
using System.Collections.Generic;
using System.IO;

namespace GALVENO.Results
{
	/// <summary>
	/// Stand-in for the reader of the finite element solver's result files (the solver is an
	/// outside engine, see CI.K2Solver.ConFemSolverService). No solver runs here, so no result
	/// file ever exists: OnOpen leaves the reader closed, Open throws FileNotFoundException, and
	/// every read gives no values.
	/// </summary>
	public partial class SolverK2Files
	{
		public bool IsOpen { get; private set; }

		/// <summary>Number of load cases in the open results: none.</summary>
		public int NumLC => 0;

		public void OnOpen(int version, SolverAnalysisType analysisType, string baseInput, IResultsSettings resultsSettings, IStructuralModel structuralModel = null, IResultsLocation resultsLocation = null)
		{
			IsOpen = false;
		}

		public void Open(IAnalysisModel analysisModel)
		{
			throw new FileNotFoundException("No solver result file exists.");
		}

		public void OnClose() => IsOpen = false;

		public void Close() => OnClose();

		public void Dispose() => OnClose();

		public void ReadAllResults(IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsSettings resultsSettings, ResObjectSelectItem rs, ref float[] pVal, ref IList<IIdentSection> pDx, ref IList<double> positionY)
		{
			pVal = new float[0];
			pDx = new List<IIdentSection>();
		}

		public IList<DeformationVector> GetNodeDeformations(int nodeId) => new List<DeformationVector>();

		public IList<DeformationVector> GetDeformations(int nodeId) => GetNodeDeformations(nodeId);

		public IList<DeformationVector> ReadNodeDeformations(int nodeId) => GetNodeDeformations(nodeId);

		public void ReadReactions(ISinglePointConstraint constraint, IAnalysisModel analysisModel, bool global, out float[] forces)
		{
			forces = new float[0];
		}
	}
}
