namespace SteelEN1993Check
{
	/// <summary>
	/// Shape of the bending moment diagram of a member segment, for the lateral-torsional buckling
	/// check to EN 1993-1-1, 6.3.2.3: the kind of diagram found, how far the actual diagram is from
	/// each idealised one, the end moment and the ratio of the end moments.
	/// </summary>
	public class MomentDiagramAnalysisData
	{
		/// <summary>
		/// Idealised moment diagram shapes.
		/// </summary>
		public enum LoadType
		{
			Unknown,
			LinearTriangular,
			Linear,
			LinearWithPointLoad,
			Uniform2,
			Uniform3,
			EndWithUniform,
			EndWithLinear,
			UniformWithLinear,
		}

		/// <summary>
		/// Kind of the diagram.
		/// </summary>
		public LoadType loadType;

		/// <summary>
		/// Moment at the end of the segment (hogging moment).
		/// </summary>
		public double Mh;

		/// <summary>
		/// Ratio of the end moments.
		/// </summary>
		public double Psi;

		/// <summary>
		/// Difference of the diagram from the diagram of an eccentric point load.
		/// </summary>
		public double ExcentricPointLoadDifference;

		/// <summary>
		/// Difference of the diagram from a linear diagram.
		/// </summary>
		public double LinearMomentDifference;

		/// <summary>
		/// Difference of the diagram from the diagram of a central point load.
		/// </summary>
		public double PointLoadDifference;

		/// <summary>
		/// Difference of the diagram from the diagram of a uniform load.
		/// </summary>
		public double QLoadDifference;
	}
}
