using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>A three-dimensional (solid) finite element: the ids of its nodes.</summary>
	public interface IFemElement3D : IAnalysisElemBase
	{
		IList<int> Nodes();

		IList<int> FemNodeIds();

		IList<int> NodeIds { get; }
	}
}
