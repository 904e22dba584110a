using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// A plate of the host model given to the joint sorter: its outline points (model coordinates) and thickness.
	/// </summary>
	public class Plate : Item
	{
		public Plate(object obj, Matrix44 lcs, List<IPoint3D> outline, double thickness)
		{
			Object = obj;
			Lcs = lcs;
			Outline = outline ?? new List<IPoint3D>();
			Thickness = thickness;
		}

		public object Object { get; }

		public Matrix44 Lcs { get; }

		public List<IPoint3D> Outline { get; }

		public double Thickness { get; }
	}
}
