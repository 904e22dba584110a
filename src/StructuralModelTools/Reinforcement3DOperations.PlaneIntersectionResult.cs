using CI.Geometry3D;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{
		/// <summary>
		/// One crossing of a polyline with a plane: the crossing on its segment and where it lies
		/// along the whole polyline.
		/// </summary>
		public class PlaneIntersectionResult
		{
			/// <summary>
			/// The crossing as the segment's plane intersection gives it.
			/// </summary>
			public PlaneIntersectionOperation.PlaneIntersection Result;

			/// <summary>
			/// Relative position of the crossing along the whole polyline, in [0,1].
			/// </summary>
			public double RelativePositionOnPolyLine3D;
		}
	}
}
