/*
 * Serializable pre-design modes; EnumMember makes each member name part of the data contract, so
 * renaming one changes serialized data.
 */
using System.Runtime.Serialization;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	[DataContract]
	public enum PreDesignType
	{
		[EnumMember]
		Initdesign,

		[EnumMember]
		Predesign,

		[EnumMember]
		PredesignWeldsToFullStrength,

		[EnumMember]
		PredesignWeldsToMinDuctility,

		[EnumMember]
		PredesignWeldsToFullStrengthWithOverstrengthFactor,

		[EnumMember]
		PredesignWeldCapacityEstimation
	}
}
