namespace PrideZa.LibItemsInProjectEditor.ViewModels
{
	/// <summary>The tabs of the cross-section selector dialog.</summary>
	public enum CssDialogTabs
	{
		ConcreteBasic,
		ConcreteAdvanced,
		SteelRolled,
		SteelWeldedComposed,
		ColdFormed,
		Composite,
		DRD,
		Timber,
	}
}
