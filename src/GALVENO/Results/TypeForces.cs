namespace GALVENO.Results
{
	/// <summary>Which internal force values are read for each section.</summary>
	public enum TypeForces
	{
		/// <summary>All components: the forces and moments (8 values a section).</summary>
		AllComponents,

		/// <summary>All components and their magnitudes (10 values a section).</summary>
		AllComponentsAndMagnitudes,

		/// <summary>The absolute values of the forces and moments only.</summary>
		AbsoluteValuesForcesAndMomentsOnly,
	}
}
