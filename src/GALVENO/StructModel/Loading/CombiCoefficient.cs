namespace GALVENO.StructModel.Loading
{
	/// <summary>One term of a combination rule: a load case and the factor it is taken with.</summary>
	public class CombiCoefficient
	{
		/// <summary>The load case; null for a rule without one.</summary>
		public ILoadCase Lc { get; set; }

		/// <summary>Index of the load case in the analysis model.</summary>
		public int LcInx { get; set; }

		/// <summary>The factor of the load case.</summary>
		public double LcCoeff { get; set; }
	}
}
