using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Helpers on the plates of a connection.
	/// </summary>
	public static class PlateTools
	{
		/// <summary>
		/// Width of a plate of a member: the extent of its outline (global points) across the member's
		/// axis (the X axis of the member's LCS) in the plane of the plate, e.g. the depth of a web or the
		/// width of a flange.
		/// </summary>
		public static double PlateWidth(this IPlate plate)
		{
			Vector3D across = (plate.Geometry.LCS.AxisZ * plate.Assembly.LCS.AxisX).Normalize;
			double min = double.MaxValue, max = double.MinValue;
			foreach (ISegment3D segment in plate.Geometry.Outline.Segments)
			{
				double d = across | new Vector3D(segment.StartPoint);
				min = System.Math.Min(min, d);
				max = System.Math.Max(max, d);
			}

			return max - min;
		}
	}
}
