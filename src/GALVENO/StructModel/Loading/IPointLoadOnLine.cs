using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A point load (forces and moments) placed on a line, at <see cref="Position"/> along it:
	/// a fraction of the line length when <see cref="IsRelative"/>, else a length.
	/// </summary>
	public interface IPointLoadOnLine
	{
		int Id { get; set; }

		string Name { get; set; }

		/// <summary>The line (member axis) the load lies on.</summary>
		IPolyLine3D Axis { get; set; }

		/// <summary>True when <see cref="Position"/> is a fraction of the line length, false when it is a length.</summary>
		bool IsRelative { get; set; }

		/// <summary>Where the load acts along the line.</summary>
		double Position { get; set; }

		/// <summary>The system the force and moment components are given in (global or local).</summary>
		LoadDirection CoordinateSystem { get; set; }

		double Fx { get; set; }

		double Fy { get; set; }

		double Fz { get; set; }

		double Mx { get; set; }

		double My { get; set; }

		double Mz { get; set; }

		/// <summary>Eccentricity of the load from the line in local y.</summary>
		double EccentricityY { get; set; }

		/// <summary>Eccentricity of the load from the line in local z.</summary>
		double EccentricityZ { get; set; }

		/// <summary>A copy of the load with the same values.</summary>
		IPointLoadOnLine Clone();
	}
}
