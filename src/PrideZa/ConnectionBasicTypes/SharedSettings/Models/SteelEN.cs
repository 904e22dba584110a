using PrideZa.ConnectionBasicTypes.Data;
using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings of the European code (CodeType.EUROCODE): the settings of that code (Calculation) and those
	/// every code has alike (CalculationCommon).
	/// </summary>
	[DataContract]
	public class SteelEN : Steel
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
			public double PretensionForceFactorK { get; set; }

			[DataMember]
			public ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; }
		}

		[DataContract]
		public class CodeFactorsSettings
		{
			[DataMember]
			public double GammaM0 { get; set; }

			[DataMember]
			public double GammaM1 { get; set; }

			[DataMember]
			public double GammaM2 { get; set; }

			[DataMember]
			public double GammaM3 { get; set; }

			[DataMember]
			public double GammaC { get; set; }

			[DataMember]
			public double GammaInst { get; set; }

			[DataMember]
			public double GammaMfi { get; set; }

			[DataMember]
			public double GammaMu { get; set; }
		}

		[DataContract]
		public class ConcreteBlockSettings
		{
			[DataMember]
			public bool CrackedConcrete { get; set; }

			[DataMember]
			public double EffectiveAreaInfluenceOfMeshSize { get; set; }

			[DataMember]
			public double JointCoefficientBettaj { get; set; }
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
		}
	}
}
