using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of a rebar projected along the path of its parent element, with the frame of the
	/// path at that point.
	/// </summary>
	public class RebarPoint3DProjected : RebarPoint3D
	{
		public RebarPoint3DProjected(IPoint3D source)
			: base(source ?? new Point3D(0, 0, 0))
		{
		}

		/// <summary>Position of the point along the local x axis of the frame.</summary>
		public double Ksi_LCSx { get; set; }

		/// <summary>The frame of the path at the point; its origin is the point on the path.</summary>
		public IMatrix44 LCSys { get; set; }

		/// <summary>Relative position of the point along the path.</summary>
		public double LCSysRotationalAngle { get; set; }
	}
}
