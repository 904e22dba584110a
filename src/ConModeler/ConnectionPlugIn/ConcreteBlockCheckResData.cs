using System.Collections.Generic;
using System.Runtime.Serialization;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the check of the concrete block under one base plate in one load case.
	/// </summary>
	[DataContract]
	public class ConcreteBlockCheckResData : BaseCheckResData, IConcreteBlockCheckResData, IConcreteBlockFormulasContext
	{
		[DataMember]
		public CrtCompCheckIS CrtCompCheckIS { get; set; }

		[DataMember]
		public double Abloc { get; set; }

		[DataMember]
		public double AddBearingWidth { get; set; }

		[DataMember]
		public double Aeff { get; set; }

		[DataMember]
		public double Aeff2 { get; set; }

		[DataMember]
		public double AeffNet { get; set; }

		[DataMember]
		public double AlphaCC { get; set; }

		[DataMember]
		public double AverageStress { get; set; }

		[DataMember]
		public double BasePlateFy { get; set; }

		[DataMember]
		public double BasePlateThickness { get; set; }

		[DataMember]
		public double BetaC_CHN { get; set; }

		[DataMember]
		public double BetaL_CHN { get; set; }

		[DataMember]
		public double Betaj { get; set; }

		[DataMember]
		public double CrtBearingStrength { get; set; }

		[DataMember]
		public double EffAreaOffset { get; set; }

		[DataMember]
		public double Fc { get; set; }

		[DataMember]
		public double Fck { get; set; }

		[DataMember]
		public double FckExt { get; set; }

		[DataMember]
		public double FckFactored { get; set; }

		[DataMember]
		public double Fjd { get; set; }

		[DataMember]
		public double GammaB_SNIP { get; set; }

		[DataMember]
		public double GammaC { get; set; }

		[DataMember]
		public double GammaM0_IS { get; set; }

		[DataMember]
		public double Kj { get; set; }

		[DataMember]
		public double Nsd { get; set; }

		[DataMember]
		public double OmegaCrt { get; set; }

		[DataMember]
		public double OmegaFactor { get; set; }

		[DataMember]
		public double PhiB_SNIP { get; set; }

		[DataMember]
		public double PhiCrt { get; set; }

		[DataMember]
		public double Psi_SNIP { get; set; }

		[DataMember]
		public double Rbloc { get; set; }

		[DataMember]
		public bool ReinforcedConcretePad { get; set; }

		[DataMember]
		public double UnityCheckStress { get; set; }

		[DataMember]
		public double Utilization { get; set; }
	}
}
