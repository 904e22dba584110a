namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN
{
	/// <summary>
	/// One criterion a plate must meet for the rules on thin plates to apply: a value of the plate
	/// against its limit, with the symbols both are shown by.
	/// </summary>
	public abstract class ThinPlateValidityCriterion
	{
		public double Value { get; set; }

		public double Limit { get; set; }

		public string ValueName { get; set; }

		public string LimitName { get; set; }

		public abstract bool IsValid { get; }
	}
}
