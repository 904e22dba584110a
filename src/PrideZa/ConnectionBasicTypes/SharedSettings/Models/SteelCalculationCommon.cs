using System.Runtime.Serialization;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// The part of the steel shared settings that every design code has alike: general analysis
	/// switches, concrete-block values and the strain and deformation limits of the checks.
	/// </summary>
	[DataContract]
	public class SteelCalculationCommon
	{
		[DataMember]
		public AnalysisSettings Analysis { get; set; } = new AnalysisSettings();

		[DataMember]
		public ChecksSettings Checks { get; set; } = new ChecksSettings();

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
			public bool Detailing { get; set; }

			[DataMember]
			public double FrictionCoefficientInSlipResistance { get; set; }

			[DataMember]
			public bool GeometricalNonlinearityForHollowSections { get; set; }

			[DataMember]
			public bool LocalDeformationCheck { get; set; }

			[DataMember]
			public bool StopAtLimitStrain { get; set; }
		}

		[DataContract]
		public class ConcreteBlockSettings
		{
			[DataMember]
			public double AnchorLengthForStiffnessCalculation { get; set; }

			[DataMember]
			public double FrictionCoefficientConcrete { get; set; }
		}

		[DataContract]
		public class ChecksSettings
		{
			[DataMember]
			public double LimitPlasticStrain { get; set; }

			[DataMember]
			public double LocalDeformationLimit { get; set; }
		}
	}
}
