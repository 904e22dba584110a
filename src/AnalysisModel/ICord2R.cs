using System;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A rectangular coordinate system of the finite element model, given by its origin and axes.</summary>
	public interface ICord2R : ICloneable
	{
		int Id { get; set; }

		/// <summary>Origin of the system.</summary>
		IPoint3D Origin { get; set; }

		/// <summary>A point on the x axis.</summary>
		IPoint3D PointOnX { get; set; }

		/// <summary>A point in the x-y plane.</summary>
		IPoint3D PointInPlane { get; set; }
	}
}
