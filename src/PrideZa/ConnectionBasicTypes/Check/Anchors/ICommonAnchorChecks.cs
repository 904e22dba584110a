namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	/// <summary>
	/// Anchor checks shared by direct and mortar contact.
	/// </summary>
	public interface ICommonAnchorChecks
	{
		void InteractionTensionShearCheck();
	}
}
