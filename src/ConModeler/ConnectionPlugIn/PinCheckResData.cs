using System.Collections.Generic;
using System.Runtime.Serialization;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the check of one pin in one load case.
	/// </summary>
	[DataContract]
	public class PinCheckResData : BaseCheckResData, IPinFormulasContext
	{
		/// <summary>
		/// Detailing checks of the pin; null where not made.
		/// </summary>
		public IDetailingChecksPin DetailingChecksPin { get; set; }

		[DataMember]
		public double ConnectedPartThicknessForBearing { get; set; }

		[DataMember]
		public double ConnectedPartThicknessForContactBearing { get; set; }

		[DataMember]
		public double ContactBearingResistance { get; set; }

		[DataMember]
		public double ContactBearingStress { get; set; }

		[DataMember]
		public double DecisiveYieldStrengthForBearing { get; set; }

		[DataMember]
		public double FactorKbTheta { get; set; }

		[DataMember]
		public double GammaM0 { get; set; }

		[DataMember]
		public double GammaM2 { get; set; }

		[DataMember]
		public double GammaM6ser { get; set; }

		[DataMember]
		public double GammaMfi { get; set; }

		[DataMember]
		public bool IsDetailingStatusOK { get; set; }

		[DataMember]
		public bool IsFireDesign { get; set; }

		[DataMember]
		public bool IsPinReplaceable { get; set; }

		[DataMember]
		public double MaxUnityCheckShear { get; set; }

		[DataMember]
		public double ModulusOfElasticityForContactBearing { get; set; }

		[DataMember]
		public string PinAssemblyName { get; set; }

		[DataMember]
		public double PinBearingForceForBearing { get; set; }

		[DataMember]
		public double PinBearingForceForContactBearing { get; set; }

		[DataMember]
		public double PinBearingResistance { get; set; }

		[DataMember]
		public double PinBendingForce { get; set; }

		[DataMember]
		public double PinBendingResistance { get; set; }

		[DataMember]
		public double PinCrossSectionalArea { get; set; }

		[DataMember]
		public double PinDiameter { get; set; }

		[DataMember]
		public double PinHoleDiameter { get; set; }

		[DataMember]
		public double PinReplaceableBearingResistance { get; set; }

		[DataMember]
		public double PinReplaceableBendingResistance { get; set; }

		[DataMember]
		public double PinSectionModulus { get; set; }

		[DataMember]
		public double PinShearForce { get; set; }

		[DataMember]
		public double PinShearResistance { get; set; }

		[DataMember]
		public double PinUltimateTensileStrength { get; set; }

		[DataMember]
		public double PinYieldStrength { get; set; }

		[DataMember]
		public double UnityCheckPinBendingDecisive { get; set; }

		[DataMember]
		public double UnityCheckPinCombinedShearAndBending { get; set; }

		[DataMember]
		public double YieldStrengthForContactBearing { get; set; }
	}
}
