using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// A bolt or anchor group of the host model given to the joint sorter: its fastener positions (model coordinates).
	/// </summary>
	public class FastenerGrid : Item
	{
		public FastenerGrid(object obj, Matrix44 lcs, List<Point3D> positions)
		{
			Object = obj;
			Lcs = lcs;
			Positions = positions ?? new List<Point3D>();
		}

		public object Object { get; }

		public Matrix44 Lcs { get; }

		public List<Point3D> Positions { get; }
	}
}
