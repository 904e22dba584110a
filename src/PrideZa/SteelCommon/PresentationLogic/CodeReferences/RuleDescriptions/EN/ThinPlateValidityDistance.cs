namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN
{
	/// <summary>
	/// A distance of the plate, met when it is at least its limit.
	/// </summary>
	public class ThinPlateValidityDistance : ThinPlateValidityCriterion
	{
		public override bool IsValid => Value >= Limit;
	}
}
