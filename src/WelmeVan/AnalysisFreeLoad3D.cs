using AnalysisModel;
using CI.Geometry3D;
using System;
using System.Collections.Generic;

namespace WelmeVan
{
	/// <summary>
	/// Stand-in for the mesher's spreading of free loads onto the nodes of a 3D finite element
	/// mesh (the mesher is not part of this code). It keeps the points and elements it is given;
	/// no load can be placed on the mesh, so every placing call reports a failed status and there
	/// are no nodal values.
	/// </summary>
	public class AnalysisFreeLoad3D : IDisposable
	{
		private const string NoMesher = "The mesher is not in the repository.";

		/// <summary>Status of a load that could not be placed (any status but 0 is a failure).</summary>
		private const int NotPlaced = -1;

		private readonly IList<IPoint3D> loadPoints;
		private readonly IList<IFemElement3D> loadElements;

		public AnalysisFreeLoad3D(IList<IPoint3D> loadPoints, IList<IFemElement3D> loadElements, int allowMultiThread)
		{
			this.loadPoints = loadPoints;
			this.loadElements = loadElements;
		}

		public int TryGetRepresentationPoints(IPoint3D point, double value, int allowMultiThread) => NotPlaced;

		public int AddSegmentToPointListWithElements(IPoint3D point1, IPoint3D point2, double value1, double value2, int allowMultiThread) => NotPlaced;

		public IList<ForceInNode> GetValuesInNodesToPoint(int allowMultiThread, double precision) => throw new NotSupportedException(NoMesher);

		/// <summary>No load is ever placed, so there is nothing to clear.</summary>
		public void ClearPointListToRepresentingPoints(int allowMultiThread)
		{
		}

		public void Dispose()
		{
		}
	}
}
