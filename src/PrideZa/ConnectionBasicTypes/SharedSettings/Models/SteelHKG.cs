using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the Hong Kong code (CodeType.HK_2011): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelHKG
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
			public CodeFactorsSettings CodeFactors { get; set; } = new CodeFactorsSettings();
		}

		[DataContract]
		public class CodeFactorsSettings
		{
			[DataMember]
			public double GammaM { get; set; }

			[DataMember]
			public double GammaM1 { get; set; }

			[DataMember]
			public double GammaM2 { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public bool BracedSystem { get; set; }

			[DataMember]
			public double DistanceBetweenBolts { get; set; }
		}
	}
}
