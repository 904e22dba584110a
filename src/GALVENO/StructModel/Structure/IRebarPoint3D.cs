using System;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the shape of a rebar.
	/// </summary>
	public interface IRebarPoint3D : IPoint3D, ICloneable
	{
		/// <summary>
		/// The weight of the point, carried over to the points interpolated from it.
		/// </summary>
		double Weight { get; set; }

		/// <summary>
		/// The radius the bar is bent with at this point.
		/// </summary>
		double BendingRadius { get; set; }

		/// <summary>
		/// A new point at the same place.
		/// </summary>
		IRebarPoint3D CreateCopy();
	}
}
