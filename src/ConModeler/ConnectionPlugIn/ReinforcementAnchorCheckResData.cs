using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Development length check of a reinforcement bar used as an anchor: the required length and
	/// the modification factors it is computed with.
	/// </summary>
	[DataContract]
	public class ReinforcementAnchorCheckResData
	{
		[DataMember]
		public double RequiredDevelopmentLength { get; set; }

		[DataMember]
		public double FactorPsiEpoxy { get; set; }

		[DataMember]
		public double FactorPsiCover { get; set; }

		[DataMember]
		public double FactorPsiConfiningReinforcement { get; set; }

		[DataMember]
		public double FactorPsiConcreteStrength { get; set; }

		[DataMember]
		public double FactorPsiSize { get; set; }

		[DataMember]
		public double FactorLambdaLightweight { get; set; }
	}
}
