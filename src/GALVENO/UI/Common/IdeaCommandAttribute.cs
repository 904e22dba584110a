using System;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Marks a method as a command offered in the ribbon, with the texts, place and picture of its
	/// button.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class IdeaCommandAttribute : Attribute
	{
		/// <summary>Name of the command.</summary>
		public string Name { get; set; }

		/// <summary>Name of the ribbon item the button lies under.</summary>
		public string Parent { get; set; }

		/// <summary>Caption of the button (a text key).</summary>
		public string Title { get; set; }

		/// <summary>Tooltip of the button (a text key).</summary>
		public string TooltipDescription { get; set; }

		/// <summary>Order of the button in its group.</summary>
		public int Location { get; set; }

		/// <summary>Name of the ribbon group of the button.</summary>
		public string GroupName { get; set; }

		/// <summary>Pack URI of the button's picture.</summary>
		public string ImageUri { get; set; }
	}
}
