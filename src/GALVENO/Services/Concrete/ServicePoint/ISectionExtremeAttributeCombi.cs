namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>What a section extreme records of one combination: its name, its load-case factors and its id.</summary>
	public interface ISectionExtremeAttributeCombi
	{
		string CombiName { get; }

		/// <summary>The combination rule as text, e.g. 1.35*G1 - 0.50*Q2.</summary>
		string Factors { get; }

		string IsStructuralDetailing { get; }

		string DesignValue { get; }

		/// <summary>Id of the combination; -1 when it has none.</summary>
		int IdCombi { get; }
	}
}
