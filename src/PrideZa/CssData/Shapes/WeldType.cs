namespace PrideZa.CssData.Shapes
{
	/// <summary>Kinds of weld that join the plates of a welded or composed shape.</summary>
	public enum WeldType
	{
		ButtFullPenetration,
		ButtPartialPenetration,
		SingleFillet,
		DoubleFillet,
		PlugSlotWeld,
		ButtWeldWithBackingStrip,
		FilletWithBackingStrip,
		FilletPartialPenetration,
		FilletFullPenetration,
		FilletClosedAtBothEnds,
	}
}
