using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;

namespace PrideZa.ReportTools
{
	/// <summary>A table of a report: one row for each item, one column for each definition (see <see cref="ProtocolHelpers.WriteSimpleTable"/>).</summary>
	public class SimpleTable
	{
		/// <param name="items">Row items.</param>
		/// <param name="columns">Columns.</param>
		/// <param name="additionalExplanations">Texts written in a row of their own under the row of their item.</param>
		public SimpleTable(IEnumerable items, IEnumerable<TableColumnDefinition> columns, IDictionary<object, string> additionalExplanations = null)
		{
			Items = items?.Cast<object>().ToList() ?? new List<object>();
			Columns = columns?.ToList() ?? new List<TableColumnDefinition>();
			AdditionalExplanations = additionalExplanations ?? new Dictionary<object, string>();
		}

		public IReadOnlyList<object> Items { get; }

		public IReadOnlyList<TableColumnDefinition> Columns { get; }

		public IDictionary<object, string> AdditionalExplanations { get; }

		/// <summary>Whether every other row has a shaded background.</summary>
		public bool UseAlternatingRowBackground { get; set; } = true;

		/// <summary>Images written in a last column, each beside its rows; null for none.</summary>
		public IImagesForRows ImagesForRows { get; set; }

		/// <summary>Name of the table, written as its id; null for none.</summary>
		public string Name { get; set; }

		/// <summary>CSS class of the table, e.g. "nogrid".</summary>
		public string StyleKey { get; set; }

		/// <summary>CSS class of the value cells (the columns after the first), e.g. "valueFontBold"; null for the default style.</summary>
		public string SetValueStyle { get; set; }
	}
}
