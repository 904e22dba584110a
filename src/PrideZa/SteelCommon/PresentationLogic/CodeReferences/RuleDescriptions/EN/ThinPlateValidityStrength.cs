namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN
{
	/// <summary>
	/// The ultimate strength of the plate, met when it is at most its limit.
	/// </summary>
	public class ThinPlateValidityStrength : ThinPlateValidityCriterion
	{
		public override bool IsValid => Value <= Limit;
	}
}
