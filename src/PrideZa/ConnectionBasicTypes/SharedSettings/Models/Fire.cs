using System.Runtime.Serialization;
using CI.ApplicationSettings.FireDesign;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel fire design settings: the material degradation of plates, bolts and welds, the fire
	/// curve and the fire protection.
	/// </summary>
	[DataContract]
	public class Fire
	{
		[DataMember]
		public MaterialDegradationSettings MaterialDegradation { get; set; } = new MaterialDegradationSettings();

		[DataMember]
		public FireCurveSettings FireCurve { get; set; } = new FireCurveSettings();

		[DataMember]
		public FireProtectionSettings FireProtection { get; set; } = new FireProtectionSettings();

		[DataContract]
		public class MaterialDegradationSettings
		{
			[DataMember]
			public SteelMaterialDegradationType SteelPlates { get; set; }

			[DataMember]
			public SteelMaterialDegradationType Bolts { get; set; }

			[DataMember]
			public SteelMaterialDegradationType Welds { get; set; }
		}

		[DataContract]
		public class FireCurveSettings
		{
			[DataMember]
			public string FireResistanceClass { get; set; }

			[DataMember]
			public FireCurveType FireCurveType { get; set; }

			/// <summary>Coefficient of heat transfer by convection.</summary>
			[DataMember]
			public double AlphaC { get; set; }

			/// <summary>Surface emissivity of the member.</summary>
			[DataMember]
			public double EpsM { get; set; }

			/// <summary>Emissivity of the fire.</summary>
			[DataMember]
			public double EpsF { get; set; }
		}

		[DataContract]
		public class FireProtectionSettings
		{
			[DataMember]
			public bool IsFireProtection { get; set; }

			[DataMember]
			public FireProtectionEncasementType Encasement { get; set; }

			[DataMember]
			public double SpecificHeatCp { get; set; }

			[DataMember]
			public double ThicknessDp { get; set; }

			[DataMember]
			public double ThermalConductivityLambdaP { get; set; }

			[DataMember]
			public double UnitMassRhoP { get; set; }
		}
	}
}
