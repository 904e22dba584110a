using System;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the shape of a rebar.
	/// </summary>
	public interface IRebarPoint3D : ICloneable
	{
		double X { get; set; }

		double Y { get; set; }

		double Z { get; set; }

		/// <summary>
		/// A new point at the same place.
		/// </summary>
		IRebarPoint3D CreateCopy();
	}
}
