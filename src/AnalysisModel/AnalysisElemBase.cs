using System;
using CI.Geometry3D;
using SyneLin.DRDesign;

namespace AnalysisModel
{
	/// <summary>Base of the finite element model's elements: the number and the design member it belongs to.</summary>
	[Serializable]
	public class AnalysisElemBase : IAnalysisElemBase, ICloneable
	{
		public int Id { get; set; }

		public int ID
		{
			get { return Id; }
			set { Id = value; }
		}

		public int No
		{
			get { return Id; }
			set { Id = value; }
		}

		public int Tag
		{
			get { return Id; }
			set { Id = value; }
		}

		public void SetTag(int tag)
		{
			Id = tag;
		}

		public MemberPart Owner { get; set; }

		public int ReCalculationNumber { get; set; }

		public Point3D Centroid { get; set; }

		public virtual object Clone()
		{
			return MemberwiseClone();
		}
	}
}
