using System.Windows;
using System.Windows.Data;

namespace PrideZa.ReportTools
{
	/// <summary>A column of a <see cref="SimpleTable"/>: the property of the row items it shows, its header, alignment and width.</summary>
	public class TableColumnDefinition
	{
		public TableColumnDefinition()
		{
		}

		/// <param name="propertyName">Property of the row items shown in the column.</param>
		/// <param name="header">Header text.</param>
		/// <param name="converter">Converts the value to its text; null writes the value as is.</param>
		/// <param name="headerConverter">Converts the header to the text shown (e.g. adds the unit); null shows it as is.</param>
		/// <param name="explanation">What the column shows, written as the hint of its header.</param>
		public TableColumnDefinition(string propertyName, string header, IValueConverter converter = null, IValueConverter headerConverter = null, string explanation = null)
		{
			PropertyName = propertyName;
			Header = header;
			Converter = converter;
			HeaderConverter = headerConverter;
			Explanation = explanation;
		}

		/// <summary>A column whose header hint is <paramref name="explanation"/>.</summary>
		public TableColumnDefinition(string propertyName, string header, IValueConverter converter, string explanation)
			: this(propertyName, header, converter, null, explanation)
		{
		}

		public string PropertyName { get; set; }

		public string Header { get; set; }

		public IValueConverter Converter { get; set; }

		public IValueConverter HeaderConverter { get; set; }

		public string Explanation { get; set; }

		/// <summary>Hint of the header; the explanation when not set.</summary>
		public string Tooltip { get; set; }

		public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Left;

		/// <summary>Whether a value that is not a number is written as a hyphen.</summary>
		public bool ConvertValueNaN2Hyphen { get; set; }

		/// <summary>Width of the column; Auto leaves it to the table.</summary>
		public GridLength Width { get; set; } = GridLength.Auto;

		/// <summary>The same width, under the name some tables set it by.</summary>
		public GridLength GridLength
		{
			get => Width;
			set => Width = value;
		}
	}
}
