namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// How the welds of a connection are evaluated from the analysis.
	/// </summary>
	public enum WeldEvaluation
	{
		/// <summary>
		/// Plastic weld elements redistribute the stress along the weld.
		/// </summary>
		ePlasticRedistribution,

		/// <summary>
		/// The weld is checked for the force of its most loaded element.
		/// </summary>
		eMaxElementForce,

		/// <summary>
		/// The weld is checked for the resultant force of its elements.
		/// </summary>
		eMinElementForce,
	}
}
