using AnalysisModel;
using CI.Geometry3D;
using System;
using System.Collections.Generic;

namespace WelmeVan
{
	/// <summary>
	/// Stand-in for the mesher's spreading of free loads onto the nodes of a 2D finite element
	/// mesh (the mesher is not part of this code). It keeps the points and elements it is given;
	/// adding a load and computing nodal forces throw NotSupportedException.
	/// </summary>
	public class AnalysisFreeLoad : IDisposable
	{
		private const string NoMesher = "The mesher is not in the repository.";

		private readonly IList<IPoint3D> points;
		private readonly IList<IFemElement2D> mesh;

		public AnalysisFreeLoad(IList<IPoint3D> points, IList<IFemElement2D> mesh, int meshUnit)
		{
			this.points = points;
			this.mesh = mesh;
		}

		public void AddValuesOnPoint(IPoint3D point, double value, int meshUnit) => throw new NotSupportedException(NoMesher);

		public void AddValuesOnLine(IPoint3D point1, IPoint3D point2, double value1, double value2, int meshUnit) => throw new NotSupportedException(NoMesher);

		public void AddValuesOnTriangle(IPoint3D point1, IPoint3D point2, IPoint3D point3, double value1, double value2, double value3, int meshUnit) => throw new NotSupportedException(NoMesher);

		public IList<ForceInNode> GetForceInNodes(int meshUnit, double elasticModul) => throw new NotSupportedException(NoMesher);

		/// <summary>No value is ever added, so there is nothing to delete.</summary>
		public void DeleteValues(int meshUnit)
		{
		}

		public void Dispose()
		{
		}
	}
}
