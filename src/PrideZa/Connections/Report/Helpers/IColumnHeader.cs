/*
 * Describes a report table column header: the table it belongs to, and its header text for a given
 * culture.
 */
using System.Globalization;

namespace PrideZa.Connections.Report.Helpers
{
	public interface IColumnHeader
	{
		TableType TableType { get; }

		string GetHeaderString(CultureInfo cultureInfo);
	}
}
