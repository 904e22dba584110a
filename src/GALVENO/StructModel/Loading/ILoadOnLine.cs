using CI.Geometry3D;
using GALVENO.StructModel.Loading.Types;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load along a line: its values and eccentricities at the start and at the end of the loaded
	/// part, which runs from <see cref="StartPosition"/> to <see cref="EndPosition"/>.
	/// </summary>
	public interface ILoadOnLine
	{
		int Id { get; set; }

		string Name { get; set; }

		LoadType LoadType { get; set; }

		/// <summary>
		/// True when the positions are fractions of the line length, false when they are lengths.
		/// </summary>
		bool IsRelative { get; set; }

		/// <summary>
		/// True when the value acts on the projection of the line.
		/// </summary>
		bool IsProjected { get; set; }

		double StartPosition { get; set; }

		double EndPosition { get; set; }

		double StartValue { get; set; }

		double EndValue { get; set; }

		double StartEccentricityY { get; set; }

		double StartEccentricityZ { get; set; }

		double EndEccentricityY { get; set; }

		double EndEccentricityZ { get; set; }

		/// <summary>
		/// The line the load lies on; positions along the load are taken on it.
		/// </summary>
		IPolyLine3D Geometry { get; }

		/// <summary>
		/// The load vector (components along X, Y and Z).
		/// </summary>
		LoadImpulse Impulse { get; }

		/// <summary>
		/// The load vector as it was imported.
		/// </summary>
		LoadImpulse ImportedValue { get; }

		/// <summary>
		/// The load vector per length at the start of the loaded part.
		/// </summary>
		LoadImpulse GetStart();

		/// <summary>
		/// The load vector per length at the end of the loaded part.
		/// </summary>
		LoadImpulse GetEnd();

		/// <summary>
		/// The edge of the loaded item the load is set against.
		/// </summary>
		Border Direction { get; }

		/// <summary>
		/// Transferred loads per length.
		/// </summary>
		double Q { get; }

		double R { get; }

		/// <summary>
		/// Distance of the transferred loads from point A.
		/// </summary>
		double DistanceTransferedLoadsA { get; }

		/// <summary>
		/// The system the load components are given in (global or local).
		/// </summary>
		LoadDirection GetLoadDirection();

		/// <summary>
		/// How the load acts on the line: parallel or perpendicular to it.
		/// </summary>
		LoadDirection GetProjectionType();

		/// <summary>
		/// The line the load really acts on (null when only the nominal <see cref="Geometry"/> is known).
		/// </summary>
		IPolyLine3D GetRealLine();

		/// <summary>
		/// A copy of the load with the same values.
		/// </summary>
		ILoadOnLine Clone();
	}
}
