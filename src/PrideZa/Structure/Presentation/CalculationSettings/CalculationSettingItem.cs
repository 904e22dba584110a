/*
 * Carries one calculation setting: its category id and name, the property it maps to, the text and
 * tooltip shown, an optional unit, and the object that holds the value. Every value comes in
 * through the constructor. The setters are internal, so only code in this assembly can change an
 * item once it is built.
 */
using SyneLin.Common;

namespace PrideZa.Structure.Presentation.CalculationSettings
{
	public sealed class CalculationSettingItem
	{
		public CalculationSettingItem(int categoryId, string categoryName, string propertyName, string displayName,
			string tooltip, TypeUnit? unit, object source)
		{
			this.CategoryId = categoryId;
			this.CategoryName = categoryName;
			this.PropertyName = propertyName;
			this.DisplayName = displayName;
			this.Tooltip = tooltip;
			this.Unit = unit;
			this.Source = source;
		}
		public int CategoryId { get; internal set; }

		public string CategoryName { get; internal set; }

		public string DisplayName { get; internal set; }

		public string PropertyName { get; internal set; }

		/// <summary>
		/// This is kept as a plain object with no type check, so any holder can be passed in,
		/// including null.
		/// </summary>
		public object Source { get; internal set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1303:Do not pass literals as localized parameters", Justification = "<Pending>")]
		public string Tooltip { get; internal set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1303:Do not pass literals as localized parameters", Justification = "<Pending>")]
		public TypeUnit? Unit { get; internal set; }
	}
}
