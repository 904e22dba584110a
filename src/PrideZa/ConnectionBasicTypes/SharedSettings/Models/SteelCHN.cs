using PrideZa.ConnectionBasicTypes.Data;
using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the Chinese code (CodeType.GB50017_17): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelCHN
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
			public WeldLoadTypeCHN WeldLoading { get; set; }
		}

		[DataContract]
		public class CodeFactorsSettings
		{
			[DataMember]
			public double GammaRsN { get; set; }

			[DataMember]
			public double GammaRsV { get; set; }

			[DataMember]
			public double GammaRcN { get; set; }

			[DataMember]
			public double GammaRcV { get; set; }

			[DataMember]
			public double GammaRcp { get; set; }
		}

		[DataContract]
		public class ConcreteBlockSettings
		{
			[DataMember]
			public bool IsCrackedConcrete { get; set; }

			[DataMember]
			public bool IsReinforcedConcrete { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public bool BracedSystem { get; set; }

			[DataMember]
			public double DistanceBetweenBolts { get; set; }

			[DataMember]
			public double BoltToEdgeDistanceParallelToLoad { get; set; }

			[DataMember]
			public double BoltToEdgeDistancePerpendicularToLoadBearing { get; set; }

			[DataMember]
			public double BoltToEdgeDistancePerpendicularToLoadPreloaded { get; set; }
		}
	}
}
