using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The combinations a section extreme was filled from, one per combination type.</summary>
	public class SectionExtremeAttribute : ISectionExtremeAttribute
	{
		public IDictionary<CI.Analysis.CombinationType, ISectionExtremeAttributeCombi> Combinations { get; } = new Dictionary<CI.Analysis.CombinationType, ISectionExtremeAttributeCombi>();

		public void AddExtremeAttributeCombi(CI.Analysis.CombinationType combiType, ISectionExtremeAttributeCombi attributeCombi)
		{
			Combinations[combiType] = attributeCombi;
		}
	}
}
