using PrideZa.ConnectionBasicTypes.Data;
using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the Indian code (CodeType.IS800_2007): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelIND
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
			public ConcreteBlockSettings ConcreteBlock { get; set; } = new ConcreteBlockSettings();
		}

		[DataContract]
		public class AnalysisGeneralSettings
		{
			[DataMember]
			public ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; }

			[DataMember]
			public CrtCompCheckIS ConcreteInCompressionCheck { get; set; }
		}

		[DataContract]
		public class ConcreteBlockSettings
		{
			[DataMember]
			public bool IsCrackedConcrete { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public bool BracedSystem { get; set; }

			[DataMember]
			public double DistanceBetweenBolts { get; set; }

			[DataMember]
			public double DistanceBetweenBoltsAndEdge { get; set; }

			[DataMember]
			public double BoltMaximumGripLength { get; set; }
		}
	}
}
