/*
 * Describes one report column's value: the property to read, the converter that formats it,
 * whether zero is allowed, and the HTML attribute string for its cell.
 */
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
	public class ColValue : IColumnValue
	{
		public ColValue(string propertyName, IValueConverter vc, bool canBeZero = false, string style = "class=\"right\" ")
		{
			PropertyName = propertyName;
			ValueConverter = vc;
			CanBeZero = canBeZero;
			Style = style;
			InitializeStyle();
		}

		public IValueConverter ValueConverter { get; }

		public string PropertyName { get; }

		public string Style { get; set; }

		public bool CanBeZero { get; }

		private void InitializeStyle()
		{
			// This runs after the constructor assigns Style, so it decides the final value.
			// Special-character converters and the three status properties get no attribute;
			// everything else is right-aligned.
			if (ValueConverter is SpecialCharactersConverter || PropertyName == "IsDetailingStatusForReportOK" || PropertyName == "CheckStatus" || PropertyName == "LimitCheckStatus")
			{
				Style = string.Empty;
			}
			else
			{
				Style = "class=\"right\" ";
			}
		}
	}
}
