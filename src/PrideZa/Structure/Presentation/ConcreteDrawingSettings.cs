namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// How concrete results are shown: the value, the level and the result section. A value type:
	/// callers change a copy and assign it back.
	/// </summary>
	public struct ConcreteDrawingSettings
	{
		/// <summary>The result value shown.</summary>
		public ConcretePresentationValueType ValueType { get; set; }

		/// <summary>Whether the results are shown on the member or on its cross-sections.</summary>
		public ResultsLevel Level { get; set; }

		/// <summary>Id of the selected result section.</summary>
		public int ResultSectionId { get; set; }

		/// <summary>Whether all result sections are shown, not only the selected one.</summary>
		public bool ShowAllSections { get; set; }
	}
}
