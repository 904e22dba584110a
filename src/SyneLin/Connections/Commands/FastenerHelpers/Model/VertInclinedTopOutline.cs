/*
 * Holds settable outline geometry: points, a height, an incidence angle, a type and further
 * points, with no logic or checks of its own, so callers fill every value.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using System;
using System.Diagnostics;
using System.Windows;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
    /// <summary>
    /// The debugger summary shows only Type, so the points and the angle are seen only when an
    /// instance is expanded.
    /// </summary>
    [DebuggerDisplay("{Type}")]
    public class VertInclinedTopOutline
    {
        public Point Center { get; set; }
        public Point A { get; set; }
        public Point B { get; set; }
        public Point D { get; set; }
        public Point E { get; set; }
        public double H { get; set; }
        public double IncidenceAngle { get; set; }
        /// <summary>
        /// NotInclined means no top corner is inclined.
        /// </summary>
        public VertInclinedTopOutlineType Type { get; set; }

		public Point PMax { get; set; }
		public Point Normala { get; set; }
	}
}
