using System;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A rectangular coordinate system of the finite element model, given by its origin and axes.</summary>
	[Serializable]
	public class Cord2R : AnalysisElemBase, ICord2R
	{
		public static Cord2R Construct()
		{
			return new Cord2R();
		}

		public IPoint3D Origin { get; set; }

		public IPoint3D PointOnX { get; set; }

		public IPoint3D PointInPlane { get; set; }

		public object CrossSection { get; set; }

		public int GetId()
		{
			return Id;
		}

		public void SetBegin(IPoint3D point)
		{
			Origin = point;
		}

		public void SetPoint2(IPoint3D point)
		{
			PointOnX = point;
		}

		public Point3D GetPoint2()
		{
			return new Point3D(PointOnX);
		}

		public void SetPoint3(IPoint3D point)
		{
			PointInPlane = point;
		}

		public void SetCrossSection(object crossSection)
		{
			CrossSection = crossSection;
		}
	}
}
