namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	/// <summary>
	/// Steel-only tension and shear interaction check of stand-off anchors (gap contact).
	/// </summary>
	public interface IStandOffAnchorSteelInteractionChecks
	{
		void InteractionTensionShearSteelCheck();
	}
}
