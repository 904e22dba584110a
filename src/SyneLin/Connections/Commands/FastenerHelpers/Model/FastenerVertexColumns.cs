using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	/// <summary>
	/// Variables for parsing vertex data fasteners
	/// </summary>
	internal class FastenerVertexColumns
	{
		/// <summary>
		/// Column definition
		/// </summary>
		public IConnectedBeam Member { get; set; }

		/// <summary>
		/// Distance from BLPT2 vertex of grid [mm]
		/// </summary>
		public double DistanceFromVertex { get; set; }


		/// <summary>
		/// Central line of a single column
		/// </summary>
		public ISegment3D CenterLine { get; set; }

		/// <summary>
		/// Intersection of vector normal to the plate and adjusted pot plate plane.
		/// </summary>
		public IPoint3D CenterPoint { get; set; }

		public double DistanceFromVertexOfBoltLine { get; set; }

		/// <summary>
		/// Holds grid points for each column.
		/// </summary>
		public List<RowColGridPoint> FastenersVertex2 { get; set; }
	}
}
