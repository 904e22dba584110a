/*
 * Groups grid points under a reference number and reports the smallest and largest of their
 * points.
 */
using CI.Geometry3D;
using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	public class FastenerGroupRow
	{
		public int RefNumber { get; set; }
		public List<RowColGridPoint> Points { get; set; } = new List<RowColGridPoint>();

		/// <summary>
		/// Min and Max use the default comparison of IPoint3D values; because IPoint3D is a
		/// reference type, an empty list yields null rather than throwing.
		/// </summary>
		public IPoint3D MinPoint => Points.Min(e => e.Point);

		 public IPoint3D MaxPoint => Points.Max(e => e.Point);

		public FastenerGroupRow()
		{

		}
	}
}
