using CI.Geometry3D;
using System;
using System.Windows;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// A straight member (beam, column, anchor) of the host model given to the joint sorter.
	/// </summary>
	public class Member : Item
	{
		/// <param name="obj">host object</param>
		/// <param name="lcs">member coordinate system</param>
		/// <param name="begin">begin of the member axis</param>
		/// <param name="end">end of the member axis</param>
		/// <param name="bounding">bounding rectangle of the cross-section</param>
		public Member(object obj, IMatrix44 lcs, IPoint3D begin, IPoint3D end, Rect bounding)
		{
			Object = obj;
			Lcs = lcs;
			Begin = new Point3D(begin);
			End = new Point3D(end);
			Bounding = bounding;
		}

		/// <param name="profileName">name of the cross-section, the section size is not known</param>
		public Member(object obj, IMatrix44 lcs, IPoint3D begin, IPoint3D end, string profileName)
			: this(obj, lcs, begin, end, Rect.Empty)
		{
			ProfileName = profileName;
		}

		public object Object { get; }

		public IMatrix44 Lcs { get; }

		public Point3D Begin { get; }

		public Point3D End { get; }

		public Rect Bounding { get; }

		public string ProfileName { get; }

		/// <summary>
		/// Half the diagonal of the cross-section bounding rectangle, 0 when it is not known.
		/// </summary>
		internal double Size => Bounding.IsEmpty ? 0.0 : 0.5 * Math.Sqrt(Bounding.Width * Bounding.Width + Bounding.Height * Bounding.Height);
	}
}
