namespace PrideZa.LibItemsInProjectEditor.ViewModels
{
	/// <summary>One tab of the cross-section selector dialog: which tab, its caption and its automation id.</summary>
	public sealed class CssDialogTab
	{
		public CssDialogTab(CssDialogTabs tab, string name, string automationId)
		{
			Tab = tab;
			Name = name;
			AutomationId = automationId;
		}

		public CssDialogTabs Tab { get; }

		public string Name { get; }

		public string AutomationId { get; }
	}
}
