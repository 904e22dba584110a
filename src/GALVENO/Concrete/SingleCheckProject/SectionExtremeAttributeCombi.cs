using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>What a section extreme records of one combination.</summary>
	public class SectionExtremeAttributeCombi : ISectionExtremeAttributeCombi
	{
		public SectionExtremeAttributeCombi(string combiName, string factors, string isStructuralDetailing, string designValue, int idCombi)
		{
			CombiName = combiName;
			Factors = factors;
			IsStructuralDetailing = isStructuralDetailing;
			DesignValue = designValue;
			IdCombi = idCombi;
		}

		public string CombiName { get; }

		public string Factors { get; }

		public string IsStructuralDetailing { get; }

		public string DesignValue { get; }

		public int IdCombi { get; }
	}
}
