using System;

namespace PrideZa.LibItemsInProjectEditor.ViewModels
{
	/// <summary>One shape button of the cross-section selector dialog: its tab, the shape id, caption, picture and automation id.</summary>
	public sealed class CssDialogButton
	{
		public CssDialogButton(CssDialogTabs tab, Guid id, string name, string image, string automationId = null)
		{
			Tab = tab;
			Id = id;
			Name = name;
			Image = image;
			AutomationId = automationId;
		}

		public CssDialogTabs Tab { get; }

		public Guid Id { get; }

		public string Name { get; }

		public string Image { get; }

		public string AutomationId { get; }
	}
}
