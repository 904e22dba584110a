namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN
{
	/// <summary>
	/// The thickness of the plate, met when it is at least its limit.
	/// </summary>
	public class ThinPlateValidityThickness : ThinPlateValidityCriterion
	{
		public override bool IsValid => Value >= Limit;
	}
}
