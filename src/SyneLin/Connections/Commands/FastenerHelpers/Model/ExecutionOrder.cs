/*
 * Holds minimum and maximum column and row indices of a grid, with three integer order values for
 * X, Y and M0.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	public class ExecutionOrder
	{
		public int MinCol { get; set; }

		public int MinRow { get; set; }

		public int MaxCol { get; set; }

		public int MaxRow { get; set; }

		public int XOrder { get; set; }

		public int YOrder { get; set; }

		public int M0Order { get; set; }
	}
}
