using ConModeler.ConnectionPlugIn;
using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the Russian code (CodeType.SNIP_2011): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelRU
	{
		[DataMember]
		public CalculationSettings Calculation { get; set; } = new CalculationSettings();

		[DataMember]
		public SteelCalculationCommon CalculationCommon { get; set; } = new SteelCalculationCommon();

		[DataContract]
		public class CalculationSettings
		{
			[DataMember]
			public AnalysisSettings Analysis { get; set; } = new AnalysisSettings();

			[DataMember]
			public ChecksSettings Checks { get; set; } = new ChecksSettings();
		}

		[DataContract]
		public class AnalysisSettings
		{
			[DataMember]
			public AnalysisGeneralSettings AnalysisGeneral { get; set; } = new AnalysisGeneralSettings();

			[DataMember]
			public CodeFactorsSettings CodeFactors { get; set; } = new CodeFactorsSettings();
		}

		[DataContract]
		public class AnalysisGeneralSettings
		{
			[DataMember]
			public PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadType { get; set; }
		}

		[DataContract]
		public class CodeFactorsSettings
		{
			[DataMember]
			public double ServiceFactorGammaC { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public bool BracedSystem { get; set; }
		}
	}
}
