/*
 * Gathers report table columns as header/value pairs and turns them into TableColumnDefinition
 * lists for the main table or the design-data table. The visible-property filter is applied when a
 * column is registered, so SetVisibleProperties must be called before RegCol. Header text is
 * formatted with the culture given to the constructor, and weld-size columns get a thickness unit
 * converter for their headers.
 */
#nullable enable

using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Converters;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace PrideZa.Connections.Report.Helpers
{
	public class ReportTableManager
	{
		/// <summary>
		/// Used only to format header strings.
		/// </summary>
		private CultureInfo CultureInfo { get; }
		/// <summary>
		/// Gets or sets the columns
		/// </summary>
		private IDictionary<IColumnHeader, IColumnValue> Columns { get; set; } = new Dictionary<IColumnHeader, IColumnValue>();

		/// <summary>
		/// Gets or sets the visible properties
		/// </summary>
		private IList<string> VisibleProperties { get; set; } = new List<string>();

		public ReportTableManager(CultureInfo cultureInfo)
		{
			CultureInfo = cultureInfo;
		}
		
		/// <summary>
		/// Replaces the filter list; columns registered earlier are kept even if they no longer
		/// match.
		/// </summary>
		public void SetVisibleProperties(IList<string> visibleProperties)
		{
			VisibleProperties = visibleProperties;
		}

		/// <summary>
		/// This method adds column in table and visibility is checked by passing visibleProperties
		/// </summary>
		public void RegCol(IColumnHeader col, IColumnValue val)
		{
			// An empty list shows every column; otherwise the property name must match exactly, so
			// with {"A"} a column bound to "B" is dropped.
			if (VisibleProperties.Contains(val.PropertyName) || VisibleProperties.Count == 0)
			{
				// Dictionary.Add throws ArgumentException if an equal header is already
				// registered.
				Columns.Add(col, val);
			}
		}

		/// <summary>
		/// Skips the visible-property filter; only show decides.
		/// </summary>
		public void RegBaseCol(IColumnHeader col, IColumnValue val, bool show)
		{
			if (show)
			{
				Columns.Add(col, val);
			}
		}
		public bool IsAnyDesignTableData() => Columns.Any(c =>c.Key.TableType == TableType.DesignData);
		public IList<TableColumnDefinition> GetDesignDataTableColumnDefinitions()
		{
			return GetTableColumnDefinitions(TableType.DesignData);
		}
		public IList<TableColumnDefinition> GetMainTableColumnDefinitions()
		{
			return GetTableColumnDefinitions(TableType.MainTable);
		}
		/// <summary>
		/// Headers that are neither ColNameHead nor ColValHead are skipped without error.
		/// </summary>
		private IList<TableColumnDefinition> GetTableColumnDefinitions(TableType tableType)
		{
			IList<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();

			foreach ((IColumnHeader header, IColumnValue columnValue) in Columns.Where(c => c.Key.TableType == tableType))
			{
				if (header is ColNameHead colNameHead)
				{
					// Name headers carry no explanation text.
					columnDefinitions.Add(new TableColumnDefinition(
						columnValue.PropertyName,
						colNameHead.GetHeaderString(CultureInfo),
						columnValue.ValueConverter,
						GetHeaderConverter(columnValue),
						string.Empty));
				}
				else if (header is ColValHead colValHead)
				{
					// Value headers add an explanation and render NaN values as a hyphen.
					columnDefinitions.Add(new TableColumnDefinition(
						columnValue.PropertyName,
						colValHead.GetHeaderString(CultureInfo),
						columnValue.ValueConverter,
						GetHeaderConverter(columnValue),
						colValHead.GetExplanationString())
					{ ConvertValueNaN2Hyphen = true });
				}
			}

			return columnDefinitions;
		}

		private static IValueConverter GetHeaderConverter(IColumnValue columnValue)
		{
			// the headers for the weld's legSize/thickness are generated dynamically with units and they use the same converter
			if (IsUsedPropertyNameForWeldSize(columnValue))
			{
				return new ThicknessUnitConverter();
			}

			return columnValue.ValueConverter;
		}

		/// <summary>
		/// Uses nameof, so renaming these adapter properties keeps the match in step.
		/// </summary>
		private static bool IsUsedPropertyNameForWeldSize(IColumnValue columnValue) =>
			columnValue.PropertyName.Equals(nameof(WeldCheckResDataAdapter.DesignedThicknessStr))
			|| columnValue.PropertyName.Equals(nameof(WeldCheckResDataAdapter.LegSizeStr));
	}
}
