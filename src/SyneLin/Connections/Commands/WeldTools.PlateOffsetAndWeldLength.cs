using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Windows.Media.Media3D;
using CI.Geometry3D;
using CI.Geometry2D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Provides functions to work with weld.
	/// </summary>
	public static partial class WeldTools
	{
		/// <summary>
		/// Returns the vector from the axis start perpendicular onto the plate plane, with
		/// plate.Normal assumed to be unit length. Example: normal (0,0,1), anchor z=5, axis start
		/// z=2 gives (0,0,3).
		/// </summary>
		static private CI.Geometry3D.Vector3D ComputePlateOffset(ISegment3D axis, IPlate plate)
		{
			System.Windows.Media.Media3D.Point3D pointOnAxis = DataConverter.ConvertPoint(axis.StartPoint);
			return DataConverter.ConvertVector((pointOnAxis + (System.Windows.Media.Media3D.Vector3D.DotProduct(DataConverter.ConvertVector(plate.LCS.AxisZ), DataConverter.ConvertPoint(plate.LCS.Origin) - pointOnAxis) * DataConverter.ConvertVector(plate.LCS.AxisZ))) - pointOnAxis);
		}

        /// <summary>
        /// Gets the weld length.
        /// </summary>
        /// <param name="weld">The weld.</param>
        /// <returns>The lenght of a weld.</returns>
        public static double WeldLength(IWeld weld)
        {
			// Intermittent welds report one segment's length, others the full length of their weld line (Line1); Abs
			// keeps the result non-negative.
			return Math.Abs(DataConverter.ConvertLength((weld.WeldType == WeldTypeCode.Intermittent) ? (weld as IIntermittentWeld).WeldLength : weld.Geometry.Line1.GetLength()));
		}
	}
}
