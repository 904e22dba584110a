using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;

namespace GALVENO.Results.Presenter
{
	/// <summary>
	/// Results prepared for presentation (3D pictures, legends), with the settings they were read
	/// with.
	/// </summary>
	public interface IResultsData
	{
		IResultsSettings ResultsSettings { get; }

		/// <summary>Results of the 2D members (plates) by member id.</summary>
		IDictionary<int, IMember2DResultValue> Member2DResultsValue { get; }

		/// <summary>Displacements of the nodes by node id; null when the solver gave none.</summary>
		IDictionary<int, Vector3D> NodesDxyz { get; }

		void ClearValues();

		void PrepareExtremes();
	}
}
