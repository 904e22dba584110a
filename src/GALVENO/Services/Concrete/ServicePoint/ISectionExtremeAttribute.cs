namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>The combinations a section extreme was filled from, one per combination type.</summary>
	public interface ISectionExtremeAttribute
	{
		/// <summary>Records the combination for the type, replacing one recorded before.</summary>
		void AddExtremeAttributeCombi(CI.Analysis.CombinationType combiType, ISectionExtremeAttributeCombi attributeCombi);
	}
}
