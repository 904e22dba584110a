using CI.Geometry3D;
using SyneLin.DRDesign;

namespace AnalysisModel
{
	/// <summary>An element of the finite element model, identified by its number.</summary>
	public interface IAnalysisElemBase : System.ICloneable
	{
		int Id { get; set; }

		/// <summary>The same number as Id.</summary>
		int ID { get; set; }

		/// <summary>The same number as Id.</summary>
		int No { get; set; }

		/// <summary>The member part of the design model the element was made from.</summary>
		MemberPart Owner { get; set; }

		/// <summary>Number of the design member the element belongs to.</summary>
		int ReCalculationNumber { get; set; }

		/// <summary>The same number as Id.</summary>
		int Tag { get; set; }

		Point3D Centroid { get; set; }
	}
}
