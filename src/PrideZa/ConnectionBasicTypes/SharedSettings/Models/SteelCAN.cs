using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the Canadian code (CodeType.CAN344_19): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelCAN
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

			[DataMember]
			public ConcreteBlockSettings ConcreteBlock { get; set; } = new ConcreteBlockSettings();
		}

		[DataContract]
		public class AnalysisGeneralSettings
		{
			[DataMember]
			public bool BaseMetalCapacityAtFusionFace { get; set; }
		}

		[DataContract]
		public class CodeFactorsSettings
		{
			[DataMember]
			public double StructuralSteelPhi { get; set; }

			[DataMember]
			public double BoltsPhib { get; set; }

			[DataMember]
			public double WeldPhiw { get; set; }
		}

		[DataContract]
		public class ConcreteBlockSettings
		{
			[DataMember]
			public bool CrackedConcrete { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public double DistanceBetweenBolts { get; set; }
		}
	}
}
